// Stand-in for Unity UI (UnityEngine.UI): the widgets keep the values the scripts set and read, and
// Button keeps its click event. Nothing is drawn or laid out.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Scrollbar : Behaviour {
		public float value;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
