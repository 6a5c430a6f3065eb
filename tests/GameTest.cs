using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new process's state: no objects, a fresh clock and input, an empty
/// PlayerPrefs folder and the game's statics back to their first values.
/// </summary>
public abstract class GameTest : IDisposable
{
	static bool bRegistered;
	readonly string sPrefsFolder = Path.Combine(Path.GetTempPath(), "kart-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>What Debug.Log, Application.OpenURL and Application.Quit reported.</summary>
	protected readonly List<string> lLog = new List<string>();

	protected GameTest()
	{
		if (!bRegistered)
		{
			Scenes.RegisterAll();
			bRegistered = true;
		}
		Directory.CreateDirectory(sPrefsFolder);
		UnityHost.PlayerPrefsFolder = sPrefsFolder;
		UnityHost.Log = lLog.Add;
		Restart();
	}

	/// <summary>
	/// What the game's next start finds: no objects, the statics back to their first values, and
	/// PlayerPrefs as the host saves them when it quits.
	/// </summary>
	protected void Restart()
	{
		PlayerPrefs.Save();
		UnityHost.Reset();
		foreach (Type type in typeof(LANROREX_StaticData).Assembly.GetTypes())
		{
			ResetStatics(type);
		}
	}

	public virtual void Dispose()
	{
		UnityHost.Reset();
		Directory.Delete(sPrefsFolder, true);
	}

	/// <summary>
	/// Static fields to their defaults, then the type's initializers run again.
	/// </summary>
	static void ResetStatics(Type _type)
	{
		if (_type.ContainsGenericParameters)
		{
			return;
		}
		foreach (FieldInfo field in _type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (!field.IsLiteral && !field.IsInitOnly)
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		if (_type.TypeInitializer != null)
		{
			_type.TypeInitializer.Invoke(null, null);
		}
	}

	protected void Load(string _sScene)
	{
		UnityHost.LoadScene(_sScene);
		UnityHost.Step();
	}

	protected void Run(float _fSeconds)
	{
		UnityHost.Run(_fSeconds);
	}

	protected void Click(string _sObjectName, string _sMessage, string _sArgument = null)
	{
		Assert.True(Host.Click(_sObjectName, _sMessage, _sArgument), "click " + _sObjectName + " " + _sMessage);
		UnityHost.Step();
	}

	protected T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected string Show()
	{
		return Host.Show();
	}
}
