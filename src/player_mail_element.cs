/*
 * Holds one mail's reward and text. toJson writes them as an object of the form
 * {"reward":{"cur","num"},"text"}, with the currency stored by its name.
 */
using SimpleJSON_Ex;

public class player_mail_element
{
    public player_mail_element(CurNumPair reward, string text)
    {
        this.reward = reward;
        this.text = text;
    }

    public CurNumPair reward { get; private set; }
    public string text { get; private set; }

    public JSONNode toJson()
    {
        JSONNode json = new JSONClass();
        json["reward"]["cur"] = reward.currency.name;
        json["reward"]["num"].AsDouble = reward.num;
        json["text"] = text;
        return json;
    }
}
