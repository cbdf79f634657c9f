// The host's scene-building helpers: what the Unity editor would have placed in a scene.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public static class SceneKit
	{
		/// <summary>The canvas every scene draws on, with the scene's EventSystem beside it.</summary>
		public static Transform Canvas()
		{
			Make<UnityEngine.EventSystems.EventSystem>("EventSystem");
			return Make<Canvas>("Canvas").transform;
		}

		public static GameObject Make(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
			}
			return go;
		}

		public static T Make<T>(string name, Transform parent = null) where T : Component
		{
			return Make(name, parent).AddComponent<T>();
		}

		public static Text NewText(string name, Transform parent, string text = "")
		{
			Text label = Make<Text>(name, parent);
			label.text = text;
			return label;
		}

		public static Button NewButton(string name, Transform parent, UnityAction onClick)
		{
			Button button = Make<Button>(name, parent);
			button.gameObject.AddComponent<Image>();
			button.onClick.AddListener(onClick);
			return button;
		}

		/// <summary>Registers a blank picture under Resources, named as the code looks it up.</summary>
		public static void Picture(string path)
		{
			Engine.RegisterResource(path, RouletteScenes.Blank(path.Substring(path.LastIndexOf('/') + 1)));
		}

		/// <summary>Fills every unset object reference of a component with a blank object named after the field.</summary>
		public static void Fill(Component component, Transform parent)
		{
			for (Type type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
					{
						continue;
					}
					if (field.GetValue(component) as UnityEngine.Object != null)
					{
						continue;
					}
					if (field.FieldType == typeof(GameObject))
					{
						field.SetValue(component, Make(field.Name, parent));
					}
					else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
					{
						field.SetValue(component, Make(field.Name, parent).AddComponent(field.FieldType));
					}
				}
			}
		}
	}
}
