/*
 * Static helpers for the interface: a DPI value with a fallback, race-time formatting, a rank's
 * picture name and suffix, the minimum of a float list, a cached mobile-platform check and a
 * two-way screen size class.
 */
using System.Collections.Generic;
using UnityEngine;

public class LANROREX_StaticFunctions : MonoBehaviour 
{
	/// <summary>
	/// Returned when Screen.dpi reports 0.
	/// </summary>
	private const float DEFAULT_DPI = 160f;
	
	#region DPI  SMALL HIGH HUGE
	public static float GetDPI()
	{
		return Screen.dpi == 0 ? DEFAULT_DPI : Screen.dpi;
	}
	#endregion	
	
	#region INT_to_STRING
	
	/// <summary>
	/// Splits the time into whole minutes, seconds and truncated hundredths, and pads each below 10
	/// with a leading zero. Example: 75.5 gives 1, 15, 50, which formats as 01'15"50.
	/// </summary>
	public static string SecondsToFormatedString(float _fTimeInSeconds)
	{
		tmpFormat = string.Empty;
		int minutes = Mathf.FloorToInt(_fTimeInSeconds / 60f);
		int seconds = Mathf.FloorToInt(_fTimeInSeconds - minutes * 60);
		int hundredths = (int)((_fTimeInSeconds - minutes * 60 - seconds) * 100);
		
		if (minutes <= 9)
		{
			tmpFormat = "0";
		}
		tmpFormat += "{0}'";
		if (seconds <= 9)
		{
			tmpFormat += "0";
		}
		tmpFormat += "{1}\"";
		if (hundredths <= 9)
		{
			tmpFormat += "0";
		}
		tmpFormat += "{2}";

		return string.Format(tmpFormat, minutes, seconds, hundredths);
	}
	
	/// <summary>
	/// Ranks are zero-based: 0, 1 and 2 map to picto_rank1 to picto_rank3, and every rank from 3 up
	/// shares picto_rank4.
	/// </summary>
	public static string GetImageNameForRank(int _iRank)
	{
		if (_iRank >= 3)
		{
			return "picto_rank4";
		}

		return "picto_rank" + (_iRank+1);
	}
	
	public static string GetExposantForRank(int _iRank)
	{
		switch (_iRank)
		{
		case 0:
			return Language.Get("ST");
		case 1:
			return Language.Get("ND");
		case 2:
			return Language.Get("RD");
		default:
			return Language.Get("TH");
		}
	}
	
	#endregion
	
	#region LIST
	
	/// <summary>
	/// Seeds the minimum from index 0, so an empty list throws.
	/// </summary>
	public static float GetMinValueInList(List<float> _lList)
	{
		float fMin = _lList[0];
		foreach (float val in _lList)
		{
			if (val < fMin)
				fMin = val;
		}
		
		return fMin;
	}
		
	#endregion

	#region PLATEFORM
	
	static bool bIsDeviceMobile;
	static bool bMobileAlreadyComputed;
	/// <summary>
	/// Computed on the first call and cached, since the platform cannot change while running.
	/// </summary>
	public static bool GetIsMobileDevice()
	{
		if (!bMobileAlreadyComputed)
		{
			bMobileAlreadyComputed = true;
			if (Application.platform == RuntimePlatform.Android)
			{
				bIsDeviceMobile = true;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				bIsDeviceMobile = true;
			}
			else
			{
				bIsDeviceMobile = false;
			}
		}
		return bIsDeviceMobile;
	}
	#endregion

	#region
	/// <summary>
	/// Returns 0 below 900 pixels of height and 1 otherwise.
	/// </summary>
	public static int ComputeScreenType()
	{
		if (Screen.height < 900)
		{
			return 0;
		}
		else
		{
			return 1;
		}
	}
	#endregion

	/// <summary>
	/// Shared buffer that SecondsToFormatedString overwrites on each call.
	/// </summary>
	static string tmpFormat;
}
