/*
 * Swaps this object's UI2DSprite to entry Num of engSprite or rusSprite, depending on
 * memory.GetLangNum(). SetTextN lets objects that send "SetTextN" drive it.
 */
using UnityEngine;

public class LangSwitchSprites : MonoBehaviour {
	public Sprite[] rusSprite;
	public Sprite[] engSprite;
	
	void Start () {
		SetSpriteN(0);
	}
	
	void Update () {
		
	}
	
	public void SetSpriteN(int Num) {
		// The index wraps in both directions: with 4 sprites, 5 becomes 1 and -1 becomes 3.
		Num %= (SlotMemory.memory.GetLangNum() == 0) ? engSprite.Length : rusSprite.Length;
		if (Num < 0) Num += (SlotMemory.memory.GetLangNum() == 0) ? engSprite.Length : rusSprite.Length;

		GetComponent<UI2DSprite>().sprite2D = 
			(SlotMemory.memory.GetLangNum() == 0) ? engSprite[Num] : rusSprite[Num];
	}
	public void SetTextN(int Num) {
		SetSpriteN(Num);
	}
}
