using UnityEngine;

public class DeActivateOnChinaBuild : MonoBehaviour
{
    void Awake()
    {
        #if REGION_CN
            gameObject.SetActive(false);
        #endif
    }
}
