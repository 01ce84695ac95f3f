using EvnoTec.ZaldeLix.DatabaseServices;

/// <summary>
/// The third version of the block-table dialog callback, with the same call. Kept in
/// ZcAeNetServices.
/// </summary>
public delegate bool InvokeBTableDialog3(ObjectId parameterId);
