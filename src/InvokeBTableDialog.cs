using EvnoTec.ZaldeLix.DatabaseServices;

/// <summary>
/// The host's block-table dialog for the block's table parameter; true when the user accepted it.
/// Kept in ZcAeNetServices.
/// </summary>
public delegate bool InvokeBTableDialog(ObjectId parameterId);
