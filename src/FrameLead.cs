/*
 * Shows one leaderboard row by writing to serialized text and image elements. Each avatar setter
 * switches its own element on and the other off, so only the avatar set last is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Score prefab
/// </summary>
public class FrameLead : MonoBehaviour 
{
	#region Fields
	[SerializeField]
	private TextMeshProUGUI name;
	[SerializeField]
	private TextMeshProUGUI score;
	[SerializeField]
	private Image avatarImage;
	[SerializeField]
	private RawImage gameCenterImage;
	[SerializeField]
	private Image background;

	#endregion
	
	#region Properties
	public string Name 
	{ 
		get { return name.text; } 
		set { name.text = value; }
	}
	
	public int Score
	{
		// Parses the displayed text back, so a label holding anything but an integer makes
		// int.Parse throw.
		get { return int.Parse(score.text); }
		set { score.text = value.ToString(); }
	}
	
	public Sprite Image
	{
		set 
		{ 
			avatarImage.gameObject.SetActive(true);
			gameCenterImage.gameObject.SetActive(false);
			avatarImage.sprite = value;
		}
	}

	public Texture GameCenterImage
	{
		set 
		{
			gameCenterImage.gameObject.SetActive(true);
			avatarImage.gameObject.SetActive(false);
			gameCenterImage.texture = value;
		}
	}
	
	public Sprite Background
	{
		set { background.overrideSprite = value; }
	}
	#endregion
}
