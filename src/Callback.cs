/// <summary>
/// A delegate with no parameters and no result; PanelManager.AddButtonListener wraps one in a
/// lambda added to a button's onClick.
/// </summary>
public delegate void Callback();
