/*
 * Sets a GameObject active or inactive, and does nothing when it is null.
 */
using UnityEngine;

public static class GameHelper
{
    // 空对象不处理
    public static void SetActiveSafely(GameObject obj, bool active)
    {
        if (obj != null)
        {
            obj.SetActive(active);
        }
    }
}
