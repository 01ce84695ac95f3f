/*
 * Stores one process-wide InvokePublishBlockTemplateDialog callback in a static field: the setter
 * replaces it, the getter returns it, and it is null until first set.
 */
using EvnoTec.ZaldeLix.DatabaseServices;

public class ZcPublishServices
{
    public static InvokePublishBlockTemplateDialog GetInvokePublishBlockTemplateDialogProc() { return mpInvokePublishBlockTemplateDialogProc; }
    public static void SetInvokePublishBlockTemplateDialogProc(InvokePublishBlockTemplateDialog pProc) { mpInvokePublishBlockTemplateDialogProc = pProc; }

    private static InvokePublishBlockTemplateDialog mpInvokePublishBlockTemplateDialogProc;
}
