/*
 * While the popup's layer-0 animation is still in its first play-through (normalizedTime ≤ 1) or
 * transitioning, the scroll view is pinned at position 1, the top for vertical and the right end
 * for horizontal, so the popup opens there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_scrollrect_position_snapper : MonoBehaviour
{

    public ScrollRect scrollRect;
    public Animator popup_animator;

    void Update()
    {
        if (popup_animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1 || popup_animator.IsInTransition(0))
        {
            if(scrollRect.vertical)
                scrollRect.verticalNormalizedPosition = 1;
            if(scrollRect.horizontal)
                scrollRect.horizontalNormalizedPosition = 1;
        }
    }
}
