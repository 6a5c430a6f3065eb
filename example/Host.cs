using System;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// What the player's finger does to the NGUI screens, and a text view of what they show.
/// </summary>
public static class Host
{
	/// <summary>
	/// An NGUI button: the message, with its argument if any, goes to the first script of the named
	/// active object, or of its parents, that has a method of that name. Refused while the object
	/// is inactive or all its colliders are disabled.
	/// </summary>
	public static bool Click(string _sObjectName, string _sMessage, string _sArgument)
	{
		GameObject go = GameObject.Find(_sObjectName);
		if (go == null)
		{
			return false;
		}
		Collider[] tColliders = go.GetComponentsInChildren<Collider>();
		if (tColliders.Length > 0 && Array.TrueForAll(tColliders, c => !c.enabled))
		{
			return false;
		}
		for (Transform trsf = go.transform; trsf != null; trsf = trsf.parent)
		{
			foreach (MonoBehaviour behaviour in trsf.GetComponents<MonoBehaviour>())
			{
				MethodInfo method = behaviour.GetType().GetMethod(_sMessage, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method == null)
				{
					continue;
				}
				ParameterInfo[] tParameters = method.GetParameters();
				object[] tArguments = tParameters.Length == 0 ? null : new object[] { _sArgument == null ? null : Convert.ChangeType(_sArgument, tParameters[0].ParameterType) };
				method.Invoke(behaviour, tArguments);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each active screen with its active labels' text.
	/// </summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GUI_Base gui in UnityEngine.Object.FindObjectsOfType(typeof(GUI_Base)))
		{
			sb.AppendLine("[" + gui.name + "]");
			foreach (UILabel label in gui.GetComponentsInChildren<UILabel>())
			{
				if (!string.IsNullOrEmpty(label.text))
				{
					sb.AppendLine("  " + label.name + ": " + label.text.Replace("\n", " | "));
				}
			}
		}
		return sb.ToString();
	}
}
