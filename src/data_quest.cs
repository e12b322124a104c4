/*
 * Loads quest and quest group assets from Resources into lookup structures and answers queries
 * over them. Set_Dic must run before any getter, since quest_dic and quest_group_list stay null
 * until then. Quests are keyed by asset name, and groups are kept as a list sorted by group type
 * and then by order. The three list queries filter quests by the type of their start condition and
 * by whether that condition currently holds, then sort the results with Quest_Enum_Order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_quest
{
    public enum Type
    {
        main,
        sub,
        encount,
        journal
    }
    public List<data_quest_group_element> quest_group_list
    {
        get;
        protected set;
    }
    public Dictionary<string, data_quest_element> quest_dic
    {
        get;
        protected set;
    }
    public IEnumerable<data_quest_element> quest_list
    {
        get
        {
            return quest_dic.Values;
        }
    }

    public void Set_Dic()
    {
        Set_Quest_Dic();
        Set_Quest_Group_List();
    }

    private void Set_Quest_Dic()
    {
        var arr = Resources.LoadAll("SO/quest", typeof(data_quest_element));

        quest_dic = new Dictionary<string, data_quest_element>();

        // When two assets share a name, the first one loaded is kept and later ones are skipped,
        // so Add never throws on duplicates.
        foreach (data_quest_element quest in arr)
        {
            if (!quest_dic.ContainsKey(quest.name))
            {
                quest_dic.Add(quest.name, quest);
            }
        }
    }

    private void Set_Quest_Group_List()
    {
        quest_group_list = Resources.LoadAll("SO/quest_group", typeof(data_quest_group_element)).Cast<data_quest_group_element>().ToList(); ;

        // Sorts by type first and by order within a type; ties keep their loading order because
        // LINQ ordering is stable.
        quest_group_list = quest_group_list.OrderBy((quest_group) => quest_group.type).ThenBy((quest_group) => quest_group.order).ToList();
    }

    public data_quest_element Get_Quest_Element(string name, bool withprefix)
    {
        // Without the prefix flag, a bare name such as "abc" is looked up as "quest_abc"; a
        // missing key yields null.
        if (!withprefix)
            name = $"quest_{name}";

        return quest_dic.ContainsKey((name)) ? quest_dic[name] : null;
    }
    public data_quest_group_element Get_Quest_Group_Element(string name, bool withprefix)
    {
        if (!withprefix)
            name = $"questgroup_{name}";

        // A linear scan over the sorted list: the first group whose full asset name matches is
        // returned, otherwise null.
        foreach (var group in quest_group_list)
        {
            if (group.name.Equals(name))
                return group;
        }

        return null;
    }

    public List<data_quest_element> Get_Next_Quest_list(data_quest_element quest_done)
    {
        // The descending sort puts encount quests first, then sub, main and journal.
        return quest_list.Where((quest) => quest.init_condition.init_type == QuestInitCondition.QuestInitType.Prev_Quest && quest.init_condition.checkCondition()).OrderByDescending((quest) => Quest_Enum_Order(quest.info_type)).ToList();
    }
    public List<data_quest_element> Get_Place_Quest_List(data_place_element place)
    {
        return quest_list.Where((quest) => quest.init_condition.init_type == QuestInitCondition.QuestInitType.Arrive_Place && quest.init_condition.checkCondition()).OrderByDescending((quest) => Quest_Enum_Order(quest.info_type)).ToList();
    }
    public List<data_quest_element> Get_Current_Rank_Quest_List()
    {
        return quest_list.Where((quest) => quest.init_condition.init_type == QuestInitCondition.QuestInitType.Achieve_Rank && quest.init_condition.checkCondition()).OrderByDescending((quest) => Quest_Enum_Order(quest.info_type)).ToList();
    }
    public List<data_quest_element> Get_Uncleared_Quest_List()
    {
        return Get_Current_Rank_Quest_List();
    }

    private static int Quest_Enum_Order(data_quest.Type type)
    {
        switch (type)
        {
            case data_quest.Type.journal:
                return 0;
            case data_quest.Type.main:
                return 1;
            case data_quest.Type.sub:
                return 2;
            case Type.encount:
                return 3;
        }

        return -1;
    }
}
