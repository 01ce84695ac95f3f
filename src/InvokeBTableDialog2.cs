using EvnoTec.ZaldeLix.DatabaseServices;

/// <summary>
/// The second version of the block-table dialog callback, with the same call. Kept in
/// ZcAeNetServices.
/// </summary>
public delegate bool InvokeBTableDialog2(ObjectId parameterId);
