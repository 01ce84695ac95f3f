/// <summary>
/// Shows the calculator's modal dialog and returns how it was closed: true for OK, false for
/// Cancel, null when no dialog was shown.
/// </summary>
public delegate System.Nullable<bool> ShowModalFunc();
