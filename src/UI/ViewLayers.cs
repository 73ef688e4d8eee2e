/*
 * View layers numbered 0 to 3, from Back to Modal.
 */
namespace UI
{
	public enum ViewLayers
	{ 
		Back = 0,
		Main = 1,
		Prompt = 2,
		Modal = 3,
	}
}
