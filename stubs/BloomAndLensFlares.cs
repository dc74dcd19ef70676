// Stand-in for the Standard Assets image effect BloomAndLensFlares (not Unity's own): only the bloom intensity Nuke_GameOver grows.
public class BloomAndLensFlares : UnityEngine.MonoBehaviour {
	public float bloomIntensity;
}
