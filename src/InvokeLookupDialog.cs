using EvnoTec.ZaldeLix.DatabaseServices;

/// <summary>
/// The host's lookup-table dialog for the block's lookup parameter; true when the user accepted it.
/// Kept in ZcAeNetServices.
/// </summary>
public delegate bool InvokeLookupDialog(ObjectId parameterId);
