using EvnoTec.ZaldeLix.DatabaseServices;

/// <summary>
/// The host's publish block-template dialog for the drawing; true when the user accepted it. Kept
/// in ZcPublishServices.
/// </summary>
public delegate bool InvokePublishBlockTemplateDialog(Database database);
