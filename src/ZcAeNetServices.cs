/*
 * Keeps five process-wide dialog callbacks in static fields, each null until its Set method runs
 * and returned as last set by its Get method; a later Set replaces the earlier value. Also defines
 * numeric codes for block parameter kinds and user parameter types.
 */
using EvnoTec.ZaldeLix.DatabaseServices;
using System;
public class ZcAeNetServices
{
  /// <summary>
  /// Codes pack a family in the low three bits: HorizontalConstraint 12 is 8 + 4, so 12 &amp; 7
  /// gives ConstraintParameter 4, and Rotation 41 is 40 + 1, so 41 &amp; 7 gives LegacyParameter 1.
  /// </summary>
  public enum BlockParameterType { 
    Unknown = 0, 
    LegacyParameter = 1, 
    UserParameter = 2, 
    ConstraintParameter = 4, 
    HorizontalConstraint = 12, 
    VerticalConstraint = 20, 
    AlignedConstraint = 28, 
    AngularConstraint = 36, 
    RadialConstraint = 44, 
    DiametricConstraint = 52, 
    Point = 9, 
    Linear = 17, 
    Polar = 25, 
    XY = 33, 
    Rotation = 41, 
    Alignment = 49, 
    Flip = 57, 
    Visibility = 65, 
    Lookup = 73,
    BasePoint = 81
  };

  /// <summary>
  /// Numbered 0 to 6 in declared order.
  /// </summary>
  public enum UserParameterType { Distance = 0, Area, Volume, Scalar, Angle, String, None };
  private static InvokeLookupDialog mpInvokeLookupDialogProc = null;
  private static InvokeBTableDialog mpInvokeBTableDialogProc = null;
  private static InvokeBTableDialog2 mpInvokeBTableDialog2Proc = null;
  private static InvokeBTableDialog3 mpInvokeBTableDialog3Proc = null;
  private static InvokeBESettings mpInvokeBESettingsProc = null;
  public static InvokeBESettings GetInvokeBESettingsProc()
  {
    return mpInvokeBESettingsProc;
  }
  public static InvokeBTableDialog2 GetInvokeBTableDialog2Proc()
  {
    return mpInvokeBTableDialog2Proc;
  }
  public static InvokeBTableDialog3 GetInvokeBTableDialog3Proc()
  {
    return mpInvokeBTableDialog3Proc;
  }
  public static InvokeBTableDialog GetInvokeBTableDialogProc()
  {
    return mpInvokeBTableDialogProc;
  }
  public static InvokeLookupDialog GetInvokeLookupDialogProc()
  {
    return mpInvokeLookupDialogProc;
  }
  public static void SetInvokeBESettingsProc(InvokeBESettings pProc)
  {
    mpInvokeBESettingsProc = pProc;
  }
  public static void SetInvokeBTableDialog2Proc(InvokeBTableDialog2 pProc)
  {
    mpInvokeBTableDialog2Proc = pProc;
  }
  public static void SetInvokeBTableDialog3Proc(InvokeBTableDialog3 pProc)
  {
    mpInvokeBTableDialog3Proc = pProc;
  }
  public static void SetInvokeBTableDialogProc(InvokeBTableDialog pProc)
  {
    mpInvokeBTableDialogProc = pProc;
  }
  public static void SetInvokeLookupDialogProc(InvokeLookupDialog pProc)
  {
    mpInvokeLookupDialogProc = pProc;
  }
}
