using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Keeps the hidden items currently shown by the sonar and the stored random value that picks where
/// the next one appears. The random value is saved so reloading does not reroll the pick.
/// </summary>
public class player_hidden : MonoBehaviour
{
    /// <summary>
    /// 플레이어의 소나에 새롭게 감지된 원소들
    /// </summary>
    public List<data_hidden_element> elements { get; private set; }

    /// <summary>
    /// 소나 지점 변경을 위한 저장 랜덤변수
    /// </summary>
    public ObscuredFloat rand { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        Refresher.Initiate.AddListener(Initiate);

        // The list is created in Awake because Load and Set_elements assume it is non-null.
        elements = new List<data_hidden_element>();
    }

    private void Load()
    {
        elements.Clear();

        if (player.ins.json["hidden"]["elements"] != null)
        {
            int num = player.ins.json["hidden"]["elements"].Count;

            for(int i = 0; i < num; i++)
            {
                data_hidden_element element = data.ins.hidden.Get_element(player.ins.json["hidden"]["elements"][i].Value, false);
                // Saved names that no longer resolve are skipped instead of being added as null.
                if(element != null)
                {
                    elements.Add(element);
                }
            }
        }

        if (player.ins.json["hidden"]["rand"] != null)
        {
            rand = player.ins.json["hidden"]["rand"].AsFloat;
        }
    }

    private void Save()
    {
        // The "elements" node is rewritten even when the list is empty, so no stale array comes
        // back on the next load.
        player.ins.json["hidden"]["elements"] = new SimpleJSON_Ex.JSONArray();

        foreach (var item in elements)
        {
            player.ins.json["hidden"]["elements"].Add(item.name_withoutPrefix);
        }

        player.ins.json["hidden"]["rand"].AsFloat = rand;
    }

    private void Initiate()
    {
        Set_elements();
    }

    /// <summary>
    /// 원소 사용
    /// </summary>
    public void Use_element(data_hidden_element element)
    {
        //소나에 감지되지 않은 원소입니다
        if (!elements.Contains(element))
        {
            return;
        }

        // The group is refilled only after removal, so the used slot counts as free. The used item
        // can come back straight away, since the candidates are filtered only against items
        // already detected.
        elements.Remove(element);

        //지점 재생성
        Set_elements(element.group);
        map.ins.Refresh_Hidden();
    }

    /// <summary>
    /// 소나에 감지될 원소들을 갱신
    /// </summary>
    public void Set_elements()
    {
        foreach (data_hidden_group group in data.ins.hidden.groups)
        {
            Set_elements(group);
        }

        map.ins.Refresh_Hidden();
    }

    /// <summary>
    /// 해당 원소 그룹의 원소만 갱신
    /// </summary>
    public void Set_elements(data_hidden_group group)
    {
        //사용 가능한 그룹 내의 원소들
        List<data_hidden_element> list_canUse = group.elements_canUse((int)player.ins.character.rank);

        //그룹 내 원소가 감지될 수 있는 최대치
        int num_max = Mathf.FloorToInt(list_canUse.Count * group.num_mult_inGroup);

        if (num_max > 0)
        {
            //해당 그룹에서 감지중인 원소들
            List<data_hidden_element> list_elements_inGroup = elements.Where((data_hidden_element el) =>
            {
                return el.group == group;
            })
            .ToList();

            //새로 생성할 원소의 수
            int num = num_max - list_elements_inGroup.Count;

            if (num > 0)
            {
                //새롭게 나타날 수 있는 원소들
                list_canUse = list_canUse.Except(list_elements_inGroup).ToList();

                for (int i = 0; i < num; i++)
                {
                    // The current rand picks the item and is then replaced for the next pick.
                    // Each candidate takes an equal share of rand; a rand of 1 picks the last.
                    data_hidden_element randomElement = list_canUse[Mathf.Min(Mathf.FloorToInt(rand * list_canUse.Count), list_canUse.Count - 1)];
                    rand = UnityEngine.Random.value;
                    elements.Add(randomElement);
                    list_canUse.Remove(randomElement);
                }
            }
        }
    }

    /// <summary>
    /// 소나 도달 거리 내에 있는 원소들
    /// </summary>
    public List<data_hidden_element> Get_elements_inReach()
    {
        float distance = player.ins.status.sonar_reach;

        return elements.Where((data_hidden_element el) =>
        {
            return Vector2.Distance(el.position, player.ins.ship.position) <= distance;
        })
        .ToList();
    }

    /// <summary>
    /// 소나 시야 거리 내에 있는 원소들
    /// </summary>
    public List<data_hidden_element> Get_elements_inSight()
    {
        float distance = player.ins.status.sonar_distance;

        return elements.Where((data_hidden_element el) =>
        {
            return Vector2.Distance(el.position, player.ins.ship.position) <= distance;
        })
        .ToList();
    }

    /// <summary>
    /// 해당 원소의 거리
    /// </summary>
    public float Get_Distance(data_hidden_element element)
    {
        return Vector2.Distance(element.position, player.ins.ship.position);
    }

    /// <summary>
    /// 해당 원소가 시야 거리 내에 있는 지 확인
    /// </summary>
    public bool Get_isInSight(data_hidden_element element)
    {
        return Get_Distance(element) <= player.ins.status.sonar_distance;
    }
}
