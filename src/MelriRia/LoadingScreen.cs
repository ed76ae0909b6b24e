/*
 * Spins a loading bar until a timeout, then raises onTimeout and closes its Screen. The timeout
 * comes entirely from the tween's iteration count, and the caption is applied through LoadingText.
 */
using UnityEngine;



namespace MelriRia
{
	[RequireComponent(  typeof(Screen))]
	public class LoadingScreen : MonoBehaviour
	{
        public delegate void onTimeoutDelegate();

        public event onTimeoutDelegate onTimeout;

		Screen mScreen;
		public float timeout = DEFAULT_TIMEOUT;
		public GameObject loadingBarSprite;

		public tk2dTextMesh loadingLabel;

		public static readonly float DEFAULT_TIMEOUT = 60;
        public static readonly string DEFAULT_LOADING_TEXT = "Loading...";

        private string loadingText = DEFAULT_LOADING_TEXT;

		void Start()
		{
			mScreen = GetComponent<Screen>();
			startRotating();

            LoadingText = loadingText;
		}

        public string LoadingText
        {
            get
            {
                return loadingText;
            }

            set
            {
                loadingText = value;
                loadingLabel.text = loadingText;
            }
        }

		void startRotating()
		{
			float speed = 1.5f;
			// One full turn takes speed seconds, so the loop count approximates the timeout: the
			// default 60 / 1.5 gives 40 turns, and because the cast truncates, 10 / 1.5 gives 6
			// turns, or 9 seconds.
			int iterations = (int)( timeout / speed);

			GoTween tween = new GoTween(
				loadingBarSprite.transform, 
				speed, 
				new GoTweenConfig { loopType = GoLoopType.RestartFromBeginning }
					.setIterations(iterations)
					.addTweenProperty(new RotationTweenProperty(new Vector3(0, 0, 360), true, true )),
                (AbstractGoTween completedTween) => onTimeoutReached()
			); 
			
			Go.addTween(tween);
		}


		void onTimeoutReached()
		{
            if (onTimeout != null) onTimeout();
			closeScreen();
		}
		
		void closeScreen()
		{
			// Stops the spinning tween first so that onTimeoutReached is not reached after the
			// screen closes.
			Go.killAllTweensWithTarget(loadingBarSprite.transform);

			if (mScreen != null) {
				mScreen.Close();
			} else {
				LogManager.sharedManager.LogWarnning("Screen is null!");
			}
		}

		void OnDestroy()
		{
			// Destroying the object also stops the tween and asks the Screen to close.
			closeScreen();

            onTimeout = null;

			loadingBarSprite = null;
			loadingLabel = null;

			mScreen = null;
		}
	}
}
