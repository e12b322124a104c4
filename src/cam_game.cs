/*
 * Moves a set of game cameras smoothly toward one of several preset poses. Set_State picks the
 * target pose, and Update eases every camera in pos_cam toward it each frame unless easing is
 * paused. Set_Pos jumps them there at once, which Awake and the start state use.
 */
using UnityEngine;

public class cam_game : MonoBehaviour
{
    public Transform[] pos_cam;

    public Transform pos_start;
    public Transform pos_idle;
    public Transform pos_fight_normal;
    public Transform pos_fight_boss;
    public Transform pos_fight_legend;

    /// <summary>
    /// Lerp with Time.deltaTime × 1 covers about 1/60 of the remaining distance per frame at 60
    /// fps, which gives an easing that slows as it nears the target.
    /// </summary>
    const float move_speed = 1f;

    Transform pos_target;
    bool pausePosLerp;

    void Awake()
    {
        Set_Pos(pos_start);
    }
    void Update()
    {
        // While paused, the cameras stay wherever they are; resuming continues toward the same
        // target.
        if (pausePosLerp)
            return;

        foreach (Transform cam in pos_cam)
        {
            cam.transform.position = Vector3.Lerp(cam.transform.position, pos_target.position, Time.deltaTime * move_speed);
            // Rotations ease along the shorter turn, also across 0/360.
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, pos_target.rotation, Time.deltaTime * move_speed);
        }
    }
    void Set_Pos(Transform pos_target)
    {
        foreach (Transform cam in pos_cam)
        {
            cam.transform.position = pos_target.position;
            // Euler angles are copied here for the instant jump, while Update eases with the
            // rotation quaternion.
            cam.transform.eulerAngles = pos_target.eulerAngles;
            this.pos_target = pos_target;
        }
    }
    //pause or restart camera positioning(useful for sendbird background)
    public void pausePositionLerp()
    {
        pausePosLerp = true;
    }
    public void restartPositionLerp()
    {
        pausePosLerp = false;
    }
    public void Set_State(State state)
    {
        switch (state)
        {
            case State.start:
                // Start jumps to its pose immediately; every other state only changes the target,
                // so the move is eased.
                Set_Pos(pos_start);
                pos_target = pos_start;
                break;
            case State.idle:
                pos_target = pos_idle;
                break;
            case State.fight_normal:
                pos_target = pos_fight_normal;
                break;
            case State.fight_boss:
                pos_target = pos_fight_boss;
                break;
            case State.fight_legend:
                pos_target = pos_fight_legend;
                break;
        }
    }

    public enum State
    {
        start,
        idle,
        fight_normal,
        fight_boss,
        fight_legend
    }
}
