/*
 * Shows entry Num of engStrings or, when GetLangNum() is not 0, of rusStrings on this object's
 * UILabel.
 */
using UnityEngine;

public class LangSwitch : MonoBehaviour {
	public string[] rusStrings;
	public string[] engStrings;

	void Start () {
		SetTextN (0);
	}
	
	void Update () {
	
	}
	
	public void SetTextN(int Num) {
		GetComponent<UILabel>().text = SlotMemory.memory.GetLangNum() == 0 ? engStrings[Num] : rusStrings[Num];
	}
}
