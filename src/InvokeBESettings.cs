/// <summary>
/// The host's block editor settings dialog; true when the user accepted it. Kept in
/// ZcAeNetServices.
/// </summary>
public delegate bool InvokeBESettings();
