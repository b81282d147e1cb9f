using System.Collections;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// One cell of a reel. It shows its PayData symbol, moves between the reel's rows, lights up when
/// it is part of a win and is dimmed by a dark shader otherwise.
/// </summary>
public class Tile : MonoBehaviour
{
	public float height;
	public float rollSpeed;
	public Line lineScript;
	public int tileOrder;

	/// <summary>
	/// One sprite per PayData symbol, indexed by the symbol constants.
	/// </summary>
	public Sprite[] tileSprites;
	public UI2DSprite tileSprite;
	public UI2DSprite backGroundSprite;
	public Shader darkShader;
	public GameObject choiceFrame;
	public TextMesh multiplierText;
	public GameObject animationWoman;

	private int tileType;

	public void SetTileType(int type)
	{
		tileType = type;
		tileSprite.sprite2D = tileSprites[type];
	}

	public int GetTileType()
	{
		return tileType;
	}

	/// <summary>
	/// Rows stack along local Z, one cell height apart, as Line.InitLine lays the tiles.
	/// </summary>
	public void MoveTo(int row)
	{
		transform.localPosition = RowPosition(row);
	}

	private Vector3 RowPosition(int row)
	{
		return Vector3.forward * row * height;
	}

	/// <summary>
	/// Linear while the reel rolls; the last step eases into place.
	/// </summary>
	public void TweenMoveTo(int row, bool isLinear)
	{
		TweenParms parms = new TweenParms().Prop("localPosition", RowPosition(row))
			.Ease(isLinear ? EaseType.Linear : EaseType.EaseOutBack);
		HOTween.To(transform, rollSpeed, parms);
	}

	public void ShowChoice(float seconds)
	{
		choiceFrame.SetActive(true);
		SetBGShader(false, false).SetTileShader(false, false);
		StartCoroutine(UnSetChoiceAfter(seconds));
	}

	private IEnumerator UnSetChoiceAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		choiceFrame.SetActive(false);
	}

	public void UnSetChoice()
	{
		choiceFrame.SetActive(false);
		multiplierText.gameObject.SetActive(false);
	}

	/// <summary>
	/// The dark shader is set only when both flags are on; otherwise the background is undimmed.
	/// </summary>
	public Tile SetBGShader(bool isDark, bool isShaderOn)
	{
		backGroundSprite.shader = (isDark && isShaderOn) ? darkShader : null;
		return this;
	}

	public Tile SetTileShader(bool isDark, bool isShaderOn)
	{
		tileSprite.shader = (isDark && isShaderOn) ? darkShader : null;
		return this;
	}

	public void ShowMultiplier(int multiplier)
	{
		multiplierText.text = multiplier.ToString() + "X";
		multiplierText.gameObject.SetActive(true);
	}

	public void SetAnimationWoman(bool isOn)
	{
		animationWoman.SetActive(isOn);
	}
}
