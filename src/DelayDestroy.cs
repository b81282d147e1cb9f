using UnityEngine;


// Задержка на 2 секунды. После этого удаляет в коду, в котором присутствует
public class DelayDestroy : MonoBehaviour 
{
	/// <summary>
	/// A value set in the Inspector overrides the two-second default.
	/// </summary>
	public float delayTime = 2f;

	void Start () 
	{
		Destroy(gameObject, delayTime);
	}
}
