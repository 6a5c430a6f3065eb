///--------
/// File: Assets/Scripts/Tweaks/TWEAK_FadeToBlack.cs
/// Summary: Fade in, stay, fade out... black
using UnityEngine;

public class TWEAK_FadeToBlack : IgnoreTimeScale
{
	private float fCur;
	private float fFrom;
	private float fTo;
	private float fDuration;
	private float fDurationInitIn;
	private float fDurationInitStay;
	private float fDurationInitOut;
	private float fCurDurationInit;

	private GameObject goGuiTexture;
	private Color textureColor;

	/// <summary>
	/// 0 runs the out fade and then destroys the object, 1 runs the in fade and then the stay
	/// countdown, and 2 switches to the out fade.
	/// </summary>
	private int iPhase;

	private bool bStay;

	private void Awake()
	{
		iPhase = 0;
		fCur = 0.0f;
		fFrom = 0.0f;
		fTo = 0.0f;
		fDuration = 0.0f;
		guiTexture.pixelInset = new Rect(0,0, Screen.width, Screen.height);
	}

	public void Fade(float _fDurationIn, float _fDurationStay, float _fDurationOut)
	{
		// The object is also scheduled for destruction after the sum of the three durations.
		Destroy (gameObject, _fDurationIn + _fDurationStay + _fDurationOut);
		iPhase = 1;
		fFrom = 0.0f;
		fTo = 1.0f;
		fDuration = _fDurationIn;
		
		fDurationInitIn = _fDurationIn;
		fDurationInitStay = _fDurationStay;
		fDurationInitOut = _fDurationOut;

		fCurDurationInit = fDurationInitIn;

		textureColor = guiTexture.color;
		textureColor.a = 0.0f;
		guiTexture.color = textureColor;
		bStay = false;
	}

	public void FadeOut (float _fDurationStay, float _fDurationOut)
	{
		// fDuration is not set here; after Awake it is 0, so Update skips straight to the stay
		// countdown at full black and then fades from 1 to 0.
		Destroy (gameObject, _fDurationStay + _fDurationOut);
		iPhase = 1;
		fFrom = 1.0f;
		fTo = 0.0f;

		fDurationInitStay = _fDurationStay;
		fDurationInitOut = _fDurationOut;

		fCurDurationInit = fDurationInitIn;
		
		textureColor = guiTexture.color;
		textureColor.a = 1.0f;
		guiTexture.color = textureColor;
		bStay = false;
	}

	/// <summary>
	/// No out duration is set, so the out fade uses the stored fDurationInitOut; on a fresh object
	/// that is 0, and the object is destroyed right after the stay.
	/// </summary>
	public void FadeIn(float _fDurationIn, float _fDurationStay)
	{
		fDuration = _fDurationIn;
		iPhase = 1;
		fFrom = 0.0f;
		fTo = 1.0f;

		fDurationInitStay = _fDurationStay;
		fDurationInitIn = _fDurationIn;
		
		fCurDurationInit = fDurationInitIn;

		textureColor = guiTexture.color;
		textureColor.a = 0.0f;
		guiTexture.color = textureColor;
		bStay = false;
	}

	public void Stay(bool _bStay)
	{
		bStay = _bStay;
	}

	private void Update()
	{
		float fRealTime = UpdateRealTimeDelta ();
		if (bStay)
			return;
		if (fDuration > 0.0f)
		{
			fDuration = Mathf.Clamp(fDuration - fRealTime, 0.0f, fDuration);
			
			// Linear blend by elapsed share: with fCurDurationInit 2 and 0.5 s left while fading
			// from 1 to 0, this gives (1 - 0.25) * -1 + 1 = 0.25.
			fCur = (1.0f - (fDuration / fCurDurationInit)) * (fTo - fFrom) + fFrom;
			
			textureColor.a = fCur;
			guiTexture.color = textureColor;
		} 
		else if (iPhase != 0) 
		{
			if (iPhase == 1) 
			{
				fDurationInitStay -= Time.deltaTime;
				
				if (fDurationInitStay < 0.0f)
					iPhase = 2;
			} 
			else 
			{
				iPhase = 0;
				fCurDurationInit = fDurationInitOut;
				fDuration = fDurationInitOut;
				fTo = 0.0f;
				fFrom = 1.0f;
			}
		} 
		else 
		{
			Destroy (gameObject);
		}
	}
}
