/*
 * Pans the map camera horizontally by mouse or touch drag, limited to a range taken from the
 * visible map backgrounds. Refresh_UI recomputes that range whenever the shared UI refresh event
 * fires. Update eases the camera toward a target x that drags move and that is re-clamped every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class cam_map : MonoBehaviour
{
    public float move_speed;
    public float move_margin;
    public RectTransform rect_parent;

    /// <summary>
    /// The backgrounds are collected once from rect_parent, including inactive ones, and cached.
    /// </summary>
    map_background[] _rects;
    map_background[] rects
    {
        get
        {
            if (_rects == null)
            {
                _rects = rect_parent.GetComponentsInChildren<map_background>(true);
            }
            return _rects;
        }
    }

    Vector3 cam_targetPos;
    float move_min;
    float move_max;
    Vector3 pos_origin;

    void Awake()
    {
        Input.ResetInputAxes();
        // Turning off mouse simulation keeps a touch from also being read by Mouse_Move, so one
        // drag is not applied twice.
        Input.simulateMouseWithTouches = false;
    }
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
        cam_targetPos = transform.position;
        if (player.ins != null)
        {
            // The start target is the ship's x plus 1000, clamped to the current range. If
            // player.ins is null, the camera keeps its own position as the target.
            Set_Target(player.ins.ship.position.x + 1000f);
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    void Refresh_UI()
    {
        List<float> poses = new List<float>();
        int count = rects.Length;
        for (int i = 0; i < count; i++)
        {
            if (rects[i].visible)
            {
                poses.AddRange(rects[i].poses);
            }
        }
        // The range covers the positions of every visible background, widened by move_margin on
        // both sides. Min and Max throw when no visible background supplies a position.
        move_min = poses.Min() - move_margin;
        move_max = poses.Max() + move_margin;
    }

    void Update()
    {
        if (transform.position != cam_targetPos)
        {
            // The factor 10 × deltaTime closes about a sixth of the gap per frame at 60 fps.
            transform.position = Vector3.Lerp(transform.position, cam_targetPos, Time.deltaTime * 10f);
        }
        Mouse_Move();
        Touch_Move();
        // Re-clamping each frame makes a narrowed range take effect even without a drag.
        Set_Target(cam_targetPos.x);
    }

    void Touch_Move()
    {
        if (Input.touchCount <= 0)
            return;

        if (Input.touches[0].phase == TouchPhase.Began)
        {
            pos_origin = Input.touches[0].position;
        }
        if (Input.touches[0].phase == TouchPhase.Moved)
        {
            Vector3 pos_now = Input.touches[0].position;
            Vector3 delta = pos_now - pos_origin;
            // Dragging right moves the target left. For example, a 540 px drag on a 1080 px wide
            // screen with move_speed 10 moves x by 540 / 1080 / 2 × 10 = 2.5.
            Set_Target(cam_targetPos.x - delta.x / Screen.width / 2f * move_speed);
            pos_origin = pos_now;
        }
    }
    void Mouse_Move()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pos_origin = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 pos_now = Input.mousePosition;
            Vector3 delta = pos_now - pos_origin;
            Set_Target(cam_targetPos.x - delta.x / Screen.width / 2f * move_speed);
            pos_origin = pos_now;
        }
    }

    void Set_Target(float x)
    {
        cam_targetPos.x = Mathf.Clamp(x, move_min, move_max);
    }

    /// <summary>
    /// These read the clamped target rather than the eased position, so they turn true as soon as a
    /// drag reaches the edge.
    /// </summary>
    public bool isMin
    {
        get
        {
            return cam_targetPos.x <= move_min;
        }
    }
    public bool isMax
    {
        get
        {
            return cam_targetPos.x >= move_max;
        }
    }
}
