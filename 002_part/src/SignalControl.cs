/*
 * Tints a GUITexture by the plane's distance from the world origin: blue inside NearRange, fully
 * red from MiddleRange, and a blend in between. From MiddleRange it also blinks, and from FarRange
 * it sets the static _tooFar flag that isOnSignal reports to other scripts.
 */
using UnityEngine;

public class SignalControl : MonoBehaviour
{
		private float ColorRed;
		private float ColorGreen;
		private float ColorBlue;

		private float NearRange = 600.0f;
		private float MiddleRange = 1000.0f;
		private float FarRange = 1800.0f;
		private float ColorMinimum = 0.2f;	//signal flashing lower limit

		private float Color_v1;
		private float Color_v2;
		private float Color_v3;
		private float Color_v4;
		private float Color_v5;
		private float BlinkAlpha;
		private float BlinkAlphaMax = 5.0f;

		private GUITexture gui;

		void Start ()
		{
				gui = GetComponent<GUITexture>();
				ColorRed = ColorMinimum;
				ColorGreen = ColorMinimum;
				ColorBlue = 1.0f;

				// These are the terms of two straight lines over NearRange..FarRange: red rises
				// from ColorMinimum to 1, and blue falls from 1 to ColorMinimum.
				Color_v1 = 1.0f - ColorMinimum;
				Color_v2 = FarRange * ColorMinimum - NearRange;
				Color_v3 = FarRange - NearRange;
				Color_v4 = NearRange * ColorMinimum - FarRange;
				Color_v5 = NearRange - FarRange;
				// The inset is centred horizontally on the transform and hangs below it; the
				// transform sits at the top centre of the screen in viewport units.
				gui.pixelInset = new Rect (-Screen.width / 40, -Screen.height / 15, Screen.width / 20, Screen.height / 15);
				transform.position = new Vector3 (0.5f, 1.0f, transform.position.z);

				_tooFar = false;
		}

		//wfのandroid計算を変更した場合はここも変更しないといけない。
		void Update ()
		{
				// Distance is measured to GameController._ptrPlane, so the plane must already be
				// spawned when this runs.
				float distanceFromCenter = Vector3.Distance (new Vector3 (0.0f, 0.0f, 0.0f), GameController._ptrPlane.transform.position);
				_tooFar = false;
				if (distanceFromCenter < NearRange) {	//鮮やか
						ColorRed = ColorMinimum;
						ColorGreen = ColorMinimum;
						ColorBlue = 1.0f;
				} else if (distanceFromCenter >= MiddleRange) {	//赤に近づいて
						ColorRed = 1.0f;
						ColorGreen = ColorMinimum;
						ColorBlue = ColorMinimum;
						if (distanceFromCenter >= FarRange)
								_tooFar = true;
				} else {
						// Example at 800 units: red is (800 * 0.8 - 240) / 1200 = 0.333 and blue
						// is (800 * 0.8 - 1680) / -1200 = 0.867.
						ColorRed = (distanceFromCenter * Color_v1 + Color_v2) / Color_v3;
						ColorGreen = ColorMinimum;
						ColorBlue = (distanceFromCenter * Color_v1 + Color_v4) / Color_v5;
				}
				gui.color = new Color (ColorRed, ColorGreen, ColorBlue);
				if (distanceFromCenter >= MiddleRange) {
						// Alpha rises faster the farther the plane is past MiddleRange, and wraps
						// to minus BlinkAlphaMax once it passes the maximum. Clamped to 0..1, the
						// signal is invisible during the negative half. At 1500 units alpha climbs
						// 100 per second.
						BlinkAlpha += (Time.deltaTime * (distanceFromCenter - MiddleRange) / 5.0f);
						if (BlinkAlpha > BlinkAlphaMax) {
								BlinkAlpha = -BlinkAlphaMax;
						}
						gui.color = new Color (gui.color.r, gui.color.g, gui.color.b, Mathf.Clamp01 (BlinkAlpha));
				} else {
						gui.color = new Color (gui.color.r, gui.color.g, gui.color.b, 1.0f);
				}
		}

		public static bool isOnSignal ()
		{
				return (!_tooFar);
		}

		/// <summary>
		/// Static, so it is shared by every SignalControl and can be read without an instance. Each
		/// Update clears it before checking FarRange.
		/// </summary>
		public static bool _tooFar = false;
}
