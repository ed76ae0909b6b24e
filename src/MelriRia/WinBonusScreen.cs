using System.Globalization;
using UnityEngine;
using MelriRia;

namespace MelriRia {
/// <summary>
/// A screen that displays the player the amount he has just won in the bonus
/// </summary>
[RequireComponent(typeof(Screen))]
public class WinBonusScreen : MonoBehaviour
{

		//ui
		public tk2dUIItem m_CloseButton;
		public GameObject TextBonusWinObject;
		private ITextComponent TextBonusWin;
		private Screen screen;
		private string resourceRequestTag;

		public delegate void closePressed();
		public event closePressed onClosePressed;

		/// <summary>
		/// Construct runs before Unity calls Start, so resourceRequestTag is set before Start loads
		/// the sound.
		/// </summary>
		public static WinBonusScreen Create(string resourceRequestTag, GameObject parent) {
			// Load prefab from screens bundle asset with given name and instantiate it under the parent
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("WinBonusScreen", resourceRequestTag);
			GameObject instantiatedPrefab = GameObject.Instantiate(prefab);
			WinBonusScreen script = instantiatedPrefab.GetComponent<WinBonusScreen>();
			script.Construct(resourceRequestTag);
			instantiatedPrefab.transform.parent = parent.transform;
			return script;
		}

		private void Construct(string resourceRequestTag) {
			this.resourceRequestTag = resourceRequestTag;
			TextBonusWin = (ITextComponent)TextBonusWinObject.GetComponent(typeof(ITextComponent));
		}

		private void Start()
		{
			screen = GetComponent<Screen>();
			m_CloseButton.OnClick += onClose;
			SoundManager.sharedManager().stopSpinSound();
			SoundManager.sharedManager().playEffect(ResourceManager.sharedManager.LoadSound("GameSharedSounds/Big_Win_Sound", resourceRequestTag));
		}

		/// <summary>
		/// Get/Set the bonus won
		/// </summary>
		public long BonusWin
		{
			get
			{
				return long.Parse(TextBonusWin.text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
			}
			set
			{
				TextBonusWin.text = Tools.getNumericFormatString(value);
				LogManager.sharedManager.Log(string.Format("bonus = {0}", value));
			}
		}
		/// <summary>
		/// Closes the screen
		/// </summary>
		private void onClose()
		{
			// onClosePressed is invoked without a null check, so a handler must be attached before
			// closing. The spin sound resumes after the handler.
			screen.Close(()=>{ onClosePressed(); SoundManager.sharedManager().playSpinSound(); });
		}
}
}
