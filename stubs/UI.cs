// Stand-in for Unity's UI library (UnityEngine.UI): the Text and Button that the scripts hold.
// Nothing is drawn; the example's show command prints each Text.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
		RectTransform rect;

		public RectTransform rectTransform { get { return rect ?? (rect = new RectTransform { go = gameObject }); } }
	}

	public class Button : Behaviour {
	}
}
