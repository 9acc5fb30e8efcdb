/*
 * Holds connection details whose properties anyone can read but only this class or its subclasses
 * can set.
 */
namespace Nokia.CareSuite.ConnectionManager
{
  public class FuseConnection
  {
    public string FriendlyName { get; protected set; }

    public bool IsProductConnected { get; protected set; }

    public string ProductIdentity { get; protected set; }

    public string TypeFriendlyName { get; protected set; }

    public bool VirtualConnection { get; protected set; }
  }
}
