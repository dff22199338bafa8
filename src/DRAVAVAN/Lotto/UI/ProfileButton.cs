using Altetia.TK2D.UIControl;
using DRAVAVAN.Lotto.Data;
using DRAVAVAN.Lotto.Facebook;
using UnityEngine;

namespace DRAVAVAN.Lotto.UI
{
	/// <summary>
	/// HUD button opening the profile. It shows the player's level with the progress toward the next
	/// one, and the Facebook picture once the player is connected to Facebook.
	/// </summary>
	public class ProfileButton : BaseLottoBlastButton
	{
		[Header("Profile Photo")]
		[SerializeField]
		public Renderer ProfilePhoto;

		[SerializeField]
		public GameObject DefaultPhoto;

		[Header("XP")]
		[SerializeField]
		public KProgressBar XPBar;

		[SerializeField]
		public TMPro.TextMeshPro LevelLbl;

		public override void Start()
		{
			base.Start();

			if (AppContent.Instance.UserData != null)
			{
				UpdateXP();
				UpdateProfilePhoto();
			}
		}

		/// <summary>
		/// Progress runs from the XP the current level needed to the XP of the next one; at the last
		/// level the bar stays full.
		/// </summary>
		public void UpdateXP()
		{
			UserDataVO user = AppContent.Instance.UserData;
			LevelLbl.text = user.Level.ToString("N0");

			LevelVO current = user.GetCurrentLevelVO();
			LevelVO next = user.GetNextLevelVO();
			float progress = 1f;
			if (next != null && next.RequiredXP > current.RequiredXP)
			{
				progress = Mathf.Clamp01((float)(user.XP - current.RequiredXP) / (next.RequiredXP - current.RequiredXP));
			}

			XPBar.Progress = progress;
		}

		public void UpdateProfilePhoto()
		{
			Texture2D picture = null;
			if (AppContent.Instance.UserData.IsFacebookConnected && FacebookManager.Instance.PlayerUser != null)
			{
				picture = FacebookManager.Instance.PlayerUser.ProfilePicture;
			}

			if (picture != null)
			{
				ProfilePhoto.material.mainTexture = picture;
			}

			ProfilePhoto.gameObject.SetActive(picture != null);
			DefaultPhoto.SetActive(picture == null);
		}
	}
}
