/// <summary>
/// A screen that Linker looks up; it has no behaviour of its own.
/// </summary>
public class DinoPopViewController : TransitionMonoBehaviour {
}
