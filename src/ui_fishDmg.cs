/*
 * Shows floating damage numbers at the fish's hit point, recycling cells between an idle list and
 * an in-use list. Play takes or creates an idle cell and starts it; each cell calls
 * Set_using_to_pool when its motion ends, which keeps at most max idle cells and destroys the
 * rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_fishDmg : MonoBehaviour
{
    public GameObject prefab;

    public RectTransform canvasRect;

    private List<ui_fishDmg_cell> cell_pool = new List<ui_fishDmg_cell>(); //기다림
    private List<ui_fishDmg_cell> cell_using = new List<ui_fishDmg_cell>(); //작동
    public int max;

    public float power_ver; //초당 Y좌표 이동 배율
    public float power_ver_max;
    public float power_ver_min;

    public float power_hor; //초당 X좌표 이동 파워
    public float time; //전체 재생시간 

    public void Play(double dmg, bool isCrit) //보스 있을 때 취급
    {
        if (!addon.ins.setting.damage) return;

        Vector3 viewportPos = Vector3.zero;
        // Without a fish prefab the world origin is used.
        if (anim.ins.fish.prefab != null)
            viewportPos = anim.ins.fish.prefab.pos_hit.position;
        viewportPos = Camera.main.WorldToViewportPoint(viewportPos);

        // Viewport coordinates (0 to 1) are scaled by canvas size and scale, then offset by this
        // object's position; (0.5, 0.5) on a 1080x1920 canvas at scale 0.01 adds (5.4, 9.6).
        Vector3 newPos = viewportPos;
        newPos.x *= canvasRect.rect.width;
        newPos.y *= canvasRect.rect.height;
        newPos *= canvasRect.localScale.x;
        newPos += this.transform.position;

        if (cell_pool.Count == 0)
        {
            GameObject obj = Instantiate(prefab);
            obj.transform.SetParent(transform, false);
            cell_pool.Add(obj.GetComponent<ui_fishDmg_cell>());
        }

        cell_pool[0].gameObject.SetActive(true);
        // Moved to the last sibling so the newest number draws on top.
        cell_pool[0].transform.SetSiblingIndex(transform.childCount - 1);
        cell_pool[0].Play(dmg, newPos, isCrit);
        cell_using.Add(cell_pool[0]);
        cell_pool.RemoveAt(0);
    }

    public void Set_using_to_pool(ui_fishDmg_cell cell)
    {
        // When the idle list is full, the returning cell is destroyed instead of kept.
        if (cell_pool.Count >= max) //차면 무시
        {
            cell_using.Remove(cell);
            Destroy(cell.gameObject);
            return;
        }
        else if (!cell_using.Contains(cell)) //같은 서클이 매핎매핎 넣으면 안 됨.
            return;

        cell_using.Remove(cell);
        cell_pool.Add(cell);
        cell.gameObject.SetActive(false);
    }
}
