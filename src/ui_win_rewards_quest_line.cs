/// <summary>
/// Separator line between the quest-group types of the quest window; it only has to exist, in the
/// order the pool adds it.
/// </summary>
public class ui_win_rewards_quest_line : SimplePool_element<int>
{
}
