/// <summary>
/// One dinosaur of the wheel, in the text language. markerId is the four-digit code that unlocks it.
/// </summary>
public class Animal {
	public string sequence;
	public string markerId;
	public string name;
	public string description;
	public string height;
	public string weight;
	public string length;
	public string period;
	public string habitat;
	public bool locked = true;
}
