using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers the texts of the current language by their identifiers ("LC_..."). The languages are
/// added as LanguageImplementations (ConfigurableLocalizer loads them from tab-delimited tables).
/// The first language added is the current one, unless one is named as the system's language.
/// </summary>
public class Localizer : SingletonMonoBehaviour<Localizer>
{
	public const string identifierPrefix = "LC_";

	private Dictionary<string, LanguageImplementation> _languages = new Dictionary<string, LanguageImplementation>();
	private LanguageImplementation _current;

	public string currentLanguage
	{
		get { return _current == null ? null : _current.id; }
	}

	public static bool IsIdentifier(string text)
	{
		return !string.IsNullOrEmpty(text) && text.StartsWith(identifierPrefix);
	}

	/// <summary>
	/// The current language's text for the identifier; the identifier itself when there is none.
	/// </summary>
	public static string Text(string id)
	{
		if(!DoesInstanceExist())
		{
			Debug.LogError("Localizer: no localizer for text '" + id + "'");
			return id;
		}
		return Instance._GetText(id);
	}

	public virtual bool SetLanguage(string languageID)
	{
		LanguageImplementation language = GetLanguageImplementation(languageID);
		if(language == null)
		{
			Debug.LogWarning("Localizer: language '" + languageID + "' is not available");
			return false;
		}
		_current = language;
		return true;
	}

	public virtual LanguageImplementation GetLanguageImplementation(string languageID)
	{
		LanguageImplementation language;
		if(languageID != null && _languages.TryGetValue(languageID, out language))
			return language;
		return null;
	}

	public void AddLanguageImplementation(LanguageImplementation language)
	{
		_languages[language.id] = language;
		if(_current == null || _current.id == language.id || language.id == Application.systemLanguage.ToString())
		{
			_current = language;
		}
	}

	private string _GetText(string id)
	{
		string text;
		if(_current != null && _current.TryGetText(id, out text))
			return text;

		Debug.LogWarning("Localizer: no text for '" + id + "' in language '" + currentLanguage + "'");
		return id;
	}
}
