using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the editor's menu scenes and GUI prefabs hold, built in code: the menu object with its GUI
/// root (UIRoot, atlas switcher, GUI camera), its fade prefab and one prefab a screen, each widget
/// field filled with a child of its name.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		UnityHost.RegisterScene("MainMenu", () =>
		{
			new GameObject("StaticDataTester").AddComponent<TWEAK_StaticDataTester>();
			AddMainMenu();
		});
		UnityHost.RegisterScene("InGame", () =>
		{
			AddInGameMenu();
			new GameObject("InGameFakeEvents").AddComponent<TWEAK_InGameFakeEvents>();
		});
	}

	public static LANROREX_MainMenu AddMainMenu()
	{
		return AddMenu<LANROREX_MainMenu>("MainMenu");
	}

	public static LANROREX_InGame AddInGameMenu()
	{
		LANROREX_InGame menu = AddMenu<LANROREX_InGame>("InGameMenu");
		GUI_InGame inGame = menu.scrptGUIIngamePrefab;
		// Left and right buttons in the bottom-left corner, brake in the bottom-right, in UI units (pixels at 720 high).
		Relay(inGame, inGame.scrptBtnBrake, StaticDataCollection.ButtonType.Brake, new Vector3(520f, -260f, 0f));
		Relay(inGame, inGame.scrptBtnGoLeft, StaticDataCollection.ButtonType.Left, new Vector3(-520f, -260f, 0f));
		Relay(inGame, inGame.scrptBtnGoRight, StaticDataCollection.ButtonType.Right, new Vector3(-340f, -260f, 0f));
		return menu;
	}

	static void Relay(GUI_InGame _inGame, Component _button, StaticDataCollection.ButtonType _type, Vector3 _vPosition)
	{
		TWEAK_OnPressRelayer relayer = _button.gameObject.AddComponent<TWEAK_OnPressRelayer>();
		relayer.btnType = _type;
		relayer.scprtInGame = _inGame;
		_button.transform.localPosition = _vPosition;
		UISprite sprite = _button.gameObject.AddComponent<UISprite>();
		sprite.width = 160;
		sprite.height = 160;
	}

	static T AddMenu<T>(string _sName) where T : LANROREX_BaseMenu
	{
		T menu = new GameObject(_sName).AddComponent<T>();
		GameObject root = UnityHost.CreatePrefab("UI Root");
		root.tag = "GUIRoot";
		root.AddComponent<UIRoot>().activeHeight = 720;
		// As NGUI's root scales the UI: 720 UI units fill the height of the GUI camera's view.
		root.transform.localScale = Vector3.one * (2f / 720f);
		root.AddComponent<TWEAK_AtlasSwitcher>().scrptAtlas = Child(root, "Atlas").AddComponent<UIAtlas>();
		GameObject cam = Child(root, "Camera");
		cam.tag = "GUICamera";
		cam.AddComponent<Camera>();
		cam.transform.localScale = Vector3.one;
		menu.goRoot = root;

		GameObject fade = UnityHost.CreatePrefab("FadeToBlack");
		fade.AddComponent<GUITexture>();
		menu.scrptFadeToBlackPrefab = fade.AddComponent<TWEAK_FadeToBlack>();

		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (typeof(GUI_Base).IsAssignableFrom(field.FieldType))
			{
				field.SetValue(menu, Screen(field.FieldType));
			}
		}
		return menu;
	}

	/// <summary>
	/// A screen prefab: the GUI script, its panel, a child a widget field and a button zone whose
	/// collider the screen blocks and frees as it moves.
	/// </summary>
	static GUI_Base Screen(Type _type)
	{
		GameObject go = UnityHost.CreatePrefab(_type.Name);
		go.tag = _type == typeof(GUI_Bg) ? "GUI_Background" : _type == typeof(GUI_Loading) ? "GUI_Loading" : "Untagged";
		GUI_Base gui = (GUI_Base)go.AddComponent(_type);
		gui.scrptPanel = go.AddComponent<UIPanel>();
		gui.tTweens = new UITweener[0];
		Fill(gui);
		Button(Child(go, "Buttons"));
		return gui;
	}

	public static void Fill(Component _owner)
	{
		foreach (FieldInfo field in _owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(_owner) != null || field.IsDefined(typeof(HideInInspector), true))
			{
				continue;
			}
			if (field.FieldType.IsArray)
			{
				Type element = field.FieldType.GetElementType();
				// Sized as the screens index them: six tracks and result rows, four help texts, three laps and dice.
				int iSize = field.Name == "texts" ? 4 : (field.Name.StartsWith("tLblBest") || field.Name == "tLblNames" || field.Name == "tTxtTracks") ? 6 : 3;
				Array values = Array.CreateInstance(element, iSize);
				for (int i = 0; i < iSize; i++)
				{
					values.SetValue(Make(_owner, element, field.Name + i, i), i);
				}
				field.SetValue(_owner, values);
			}
			else
			{
				object value = Make(_owner, field.FieldType, field.Name, 0);
				if (value != null)
				{
					field.SetValue(_owner, value);
				}
			}
		}
	}

	static object Make(Component _owner, Type _type, string _sName, int _iIndex)
	{
		if (_type == typeof(Texture2D))
		{
			Texture2D texture = new Texture2D(1, 1);
			texture.name = "TRACK_" + _iIndex;
			return texture;
		}
		bool bComponent = typeof(Component).IsAssignableFrom(_type) && !_type.IsAbstract && !typeof(GUI_Base).IsAssignableFrom(_type);
		if (_type != typeof(GameObject) && !bComponent)
		{
			return null;
		}
		if (_sName.EndsWith("Prefab"))
		{
			Component prefab = UnityHost.CreatePrefab(_sName).AddComponent(_type);
			Fill(prefab);
			return prefab;
		}
		if (_type == typeof(UIButton) && !(_owner is GUI_Base))
		{
			// A button script's own NGUI button sits beside it, with the collider it switches.
			Button(_owner.gameObject);
			return _owner.GetComponent<UIButton>();
		}
		GameObject go = Child(_owner.gameObject, _sName);
		if (_sName.Contains("Btn") || _type.Name.Contains("Button"))
		{
			Button(go);
		}
		if (_type == typeof(GameObject))
		{
			return go;
		}
		if (_type == typeof(Transform))
		{
			return go.transform;
		}
		Component component = go.GetComponent(_type) ?? go.AddComponent(_type);
		if (component is MonoBehaviour && !(component is UIWidget))
		{
			Fill(component);
		}
		return component;
	}

	static void Button(GameObject _go)
	{
		if (_go.GetComponent<Collider>() == null)
		{
			_go.AddComponent<BoxCollider>();
			_go.AddComponent<UIButton>();
		}
	}

	public static GameObject Child(GameObject _parent, string _sName)
	{
		GameObject go = new GameObject(_sName);
		go.transform.parent = _parent.transform;
		return go;
	}
}
