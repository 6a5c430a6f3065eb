// Stand-in for the game's localization plug-in (Language.Get / Language.CurrentLanguage): English only, read from
// the strings file Resources/Localization/Strings.txt, one `KEY=text` a line (`#` starts a comment line).
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode { EN, FR }

public static class Language
{
	private static Dictionary<string, string> dStrings;

	public static LanguageCode CurrentLanguage()
	{
		return LanguageCode.EN;
	}

	/// <summary>The text of the key in the current language; an unknown key answers the key itself.</summary>
	public static string Get( string _sKey )
	{
		if( dStrings == null ) { Load(); }
		string sText;
		return dStrings.TryGetValue( _sKey, out sText ) ? sText : _sKey;
	}

	private static void Load()
	{
		dStrings = new Dictionary<string, string>();
		TextAsset txtStrings = Resources.Load( "Localization/Strings" ) as TextAsset;
		if( txtStrings == null ) { return; }
		foreach( string sLine in txtStrings.text.Split( '\n' ) )
		{
			int iEqual = sLine.IndexOf( '=' );
			if( sLine.StartsWith( "#" ) || iEqual <= 0 ) { continue; }
			dStrings[ sLine.Substring( 0, iEqual ).Trim() ] = sLine.Substring( iEqual + 1 ).TrimEnd( '\r' );
		}
	}
}
