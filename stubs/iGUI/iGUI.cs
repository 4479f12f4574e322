// Stand-in for the iGUI asset: elements are MonoBehaviours on their own objects; the values that
// scripts set are stored (no drawing). Containers create and remove child elements; a click on a
// shown element calls its clickCallback, then <name>_Click of the iGUICode_* script of its root.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace iGUI
{
	public delegate void iGUIEventCallback(iGUIElement caller);

	public class iTweeniGUI
	{
		public enum EaseType
		{
			linear,
			easeOutElastic
		}
	}

	public class iGUIAction
	{
		public string eventName;
	}

	public class iGUIScaleAnimation : iGUIAction
	{
		public Vector2 from;
		public Vector2 to;
		public float time;
		public iTweeniGUI.EaseType easeType;
	}

	public class iGUIElement : MonoBehaviour
	{
		public Rect positionAndSize;
		public float scale = 1;
		public Color color = Color.white;
		public float dynamicFontSize;
		public ScaleMode scaleMode;
		public GUIStyle style = new GUIStyle();
		public object userData;
		public iGUIEventCallback clickCallback;
		public List<iGUIAction> actions = new List<iGUIAction>();

		public void setEnabled(bool value)
		{
			enabled = value;
		}

		public void setPositionAndSize(Rect rect)
		{
			positionAndSize = rect;
		}

		public void setPosition(Vector2 position)
		{
			positionAndSize = new Rect(position.x, position.y, positionAndSize.width, positionAndSize.height);
		}

		public void setScale(float value)
		{
			scale = value;
		}

		public void setColor(Color value)
		{
			color = value;
		}

		public void setDynamicFontSize(float size)
		{
			dynamicFontSize = size;
		}

		public void refreshRect()
		{
		}

		public void refreshAnimations()
		{
		}

		public T addAction<T>(string eventName) where T : iGUIAction, new()
		{
			T action = new T { eventName = eventName };
			actions.Add(action);
			return action;
		}

		/// <summary>The element that holds this one, or null at the root.</summary>
		public iGUIElement container
		{
			get { return transform.parent == null ? null : transform.parent.GetComponent<iGUIElement>(); }
		}

		/// <summary>Shown when it and every element that holds it are enabled and active.</summary>
		public bool isShown
		{
			get { return enabled && gameObject.activeInHierarchy && (container == null || container.isShown); }
		}

		/// <summary>A tap on this element: its callback, then the scene script's handler by name.</summary>
		public bool Click()
		{
			if (!isShown)
			{
				return false;
			}
			if (clickCallback != null)
			{
				clickCallback(this);
			}
			iGUIElement root = this;
			while (root.container != null)
			{
				root = root.container;
			}
			foreach (MonoBehaviour script in root.GetComponents<MonoBehaviour>().Where(s => s.GetType().Name.StartsWith("iGUICode_")))
			{
				Engine.Call(script, name + "_Click", this);
			}
			return true;
		}
	}

	public class iGUIImage : iGUIElement
	{
		public Texture2D image;
	}

	public class iGUIImageWithShader : iGUIImage
	{
	}

	public class iGUILabel : iGUIElement
	{
		public GUIContent label = new GUIContent();
	}

	public class iGUIButton : iGUIElement
	{
		public GUIContent label = new GUIContent();
	}

	public class iGUIFloatHorizontalSlider : iGUIElement
	{
		public float value;
		public GUIStyle thumbStyle = new GUIStyle();
	}

	public class iGUIProgressBar : iGUIElement
	{
		public float value;
	}

	public class iGUILoadingIndicator : iGUIElement
	{
	}

	public class iGUIContainer : iGUIElement
	{
		public List<iGUIElement> items
		{
			get { return transform.Cast<Transform>().Select(t => t.GetComponent<iGUIElement>()).Where(e => e != null).ToList(); }
		}

		/// <summary>
		/// Makes a child element on its own object inside this one, named by its type; a second one
		/// of that type here gets its count (iGUIImage, iGUIImage2), so each has a path of its own.
		/// </summary>
		public T addElementSilent<T>() where T : iGUIElement
		{
			int count = items.Count(e => e.GetType() == typeof(T));
			GameObject child = new GameObject(typeof(T).Name + (count == 0 ? "" : (count + 1).ToString()));
			child.transform.SetParent(transform, false);
			return child.AddComponent<T>();
		}

		public void removeAll()
		{
			foreach (iGUIElement item in items)
			{
				Destroy(item.gameObject);
			}
		}
	}

	public class iGUIRoot : iGUIContainer
	{
	}

	public class iGUIPanel : iGUIContainer
	{
	}

	public class iGUIListBox : iGUIContainer
	{
	}

	public class iGUISlidePanel : iGUIContainer
	{
		public int activePanel;

		private List<iGUIPanel> Panels
		{
			get { return items.OfType<iGUIPanel>().ToList(); }
		}

		public iGUIPanel newPanel()
		{
			iGUIPanel panel = addElementSilent<iGUIPanel>();
			panel.setEnabled(Panels.Count - 1 == activePanel);
			return panel;
		}

		/// <summary>Shows the panel of that index, within the panels there are.</summary>
		public void setActivePanel(int index)
		{
			List<iGUIPanel> panels = Panels;
			activePanel = Mathf.Clamp(index, 0, panels.Count - 1);
			for (int i = 0; i < panels.Count; i++)
			{
				panels[i].setEnabled(i == activePanel);
			}
		}
	}
}
