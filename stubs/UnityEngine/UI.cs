// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): records of what the scripts
// set, and a Button whose onClick the scenes wire to the scripts' methods.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase CopyEvent(System.Func<object, object> remap);
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
				a();
		}
		// A listener on an object inside the copied hierarchy is pointed at its copy.
		internal override UnityEventBase CopyEvent(System.Func<object, object> remap)
		{
			UnityEvent e = (UnityEvent)System.Activator.CreateInstance(GetType());
			foreach (UnityAction a in listeners)
				e.listeners.Add(a.Target == null ? a : (UnityAction)System.Delegate.CreateDelegate(typeof(UnityAction), remap(a.Target), a.Method));
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
