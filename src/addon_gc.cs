/*
 * Unloads unused Unity assets on a frame-driven schedule. Once the 300-second floor passes, a pass
 * runs when fish_num exceeds 20 or the 900-second ceiling also expires; with a memory logger
 * assigned, profiler snapshots bracket the unload.
 */
using System.Collections;
using UnityEngine;

public class addon_gc : MonoBehaviour {

	const float TIME_REFRESH_MAX = 900f;
	const float time_refresh_min = 300f;
	public GarlicMemoryLogger memoryLogger;
	[HideInInspector]
	public int fish_num;

	private float time_now;
	private float time_min;

	void Update() {
		// Both timers start at zero, so the very first frame runs a pass.
		if ((time_min <= 0 && fish_num > 20) || (time_now <= 0 && time_min <= 0)) {
			GC();
			time_now = TIME_REFRESH_MAX;
			time_min = time_refresh_min;
			fish_num = 0;
		}
		else {
			time_now -= Time.deltaTime;
			time_min -= Time.deltaTime;
		}
	}

	public void GC() {
			if (memoryLogger != null) {
				StartCoroutine(GCCoroutine());
			}
			else {
				player.ins.Save();
				Resources.UnloadUnusedAssets();
			}
	}

	IEnumerator GCCoroutine() {
		memoryLogger.SaveTextureMemoryProfilerFile("texMemoryBeforeGC");
		memoryLogger.SaveUnityObjectProfilerFile("unityObjectMemoryBeforeGC");
		yield return new WaitForSeconds(1);

		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(1);

		memoryLogger.SaveTextureMemoryProfilerFile("texMemoryAfterGC");
		memoryLogger.SaveUnityObjectProfilerFile("unityObjectMemoryAfterGC");
	}
}
