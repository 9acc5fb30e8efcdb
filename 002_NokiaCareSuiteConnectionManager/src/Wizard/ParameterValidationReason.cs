/*
 * Marks whether parameters are validated for a new connection or an edited one.
 */
using System.Windows.Forms;
using Nokia.CareSuite.WinForms;


namespace Nokia.CareSuite.ConnectionManager.Wizard
{
    internal enum ParameterValidationReason
    {
        NewConnection,
        EditConnection
    }
}
