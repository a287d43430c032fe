// Stand-in for the Unity engine's UI module (UnityEngine.UI): only the members the scripts call.
using System;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Behaviour {
	}

	public class Toggle : Component {
		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool on = true;

		/// <summary>
		/// Flipping it fires the listeners.
		/// </summary>
		public bool isOn {
			get { return on; }
			set {
				if (value != on) {
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class ToggleEvent {
		private Action<bool> listeners;

		public void AddListener(Action<bool> call) {
			listeners += call;
		}

		public void Invoke(bool value) {
			listeners?.Invoke(value);
		}
	}
}
