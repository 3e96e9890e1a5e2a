/// <summary>
/// Pairs an item's display name with whether it is locked.
/// </summary>
public class BaseItem {

	public string itemName;
	public bool isLocked;

	public BaseItem(string itemName, bool isLocked){
		this.itemName = itemName;
		this.isLocked = isLocked;
	}
}
