// Stand-in for the uniSWF runtime: text (pumpkin.text) - TextField, a display object holding a string.
using pumpkin.display;

namespace pumpkin.text
{
	public class TextField : DisplayObject
	{
		public string text { get; set; }

		public TextField()
		{
			text = "";
		}
	}
}
