using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// The coin shower of a big win. Each coin falls from above the reels to below them; the coin
/// prefab carries DelayDestroy, which removes it after its delay.
/// </summary>
public class CoinDrop : MonoBehaviour
{
	public GameObject coinPrefab;
	public int coinCount = 20;
	public float fallHeight = 6f;
	public float fallTime = 2f;

	public void ShowMotion()
	{
		for (int i = 0; i < coinCount; i++)
		{
			GameObject coin = Object.Instantiate<GameObject>(coinPrefab);
			Transform coinTransform = coin.transform;
			coinTransform.parent = transform;
			// Spread across the reels, every other coin starting a little higher.
			float x = i - coinCount / 2;
			coinTransform.localPosition = new Vector3(x, fallHeight + (i % 2), 0f);
			HOTween.To(coinTransform, fallTime, new TweenParms().Prop("localPosition", new Vector3(x, -fallHeight, 0f)));
		}
	}
}
