using System;
using FuseLib;

namespace Nokia.CareSuite.ConnectionManager
{
  /// <summary>
  /// Holds no state of its own: every member goes to the wrapped InternalConnection, so setters
  /// change what all holders of that instance see.
  /// </summary>
  public class Connection :
    DtlConnectionIdentifier,
    IDtlConnectionIdentifier
  {
    private InternalConnection internalConnection;

    /// <summary>
    /// A null argument is accepted, but every member then throws.
    /// </summary>
    internal Connection(InternalConnection internalConnection)
    {
      this.InternalConnection = internalConnection;
    }

    internal InternalConnection InternalConnection
    {
      get { return this.internalConnection; }
      set { this.internalConnection = value; }
    }

    /// <summary>
    /// Hides the base Guid rather than overriding it, so code holding this object as a
    /// DtlConnectionIdentifier reads the base value instead.
    /// </summary>
    public new string Guid
    {
      get { return this.InternalConnection.Guid; }
      set { this.InternalConnection.Guid = value; }
    }

    /// <summary>
    /// Friendly name for the connection. Usually the name of the product
    /// ex. RM-XXX
    /// </summary>
    public string FriendlyName
    {
      get { return this.InternalConnection.FriendlyName; }
      set { this.InternalConnection.FriendlyName = value; }
    }

    /// <summary>
    /// Extra information string for ip connections.
    /// </summary>
    public string IpInformation
    {
      get { return this.InternalConnection.IpInformation; }
      set { this.InternalConnection.IpInformation = value; }
    }

    public override string ToString()
    {
      return internalConnection.ToString();
    }

    ////////////////
    // Properties //
    ////////////////

    /// <summary>
    /// The connection configuration
    /// </summary>
    public ConnectionConfiguration Configuration
    {
      get { return this.InternalConnection.Configuration; }
    }

    /// <summary>
    /// Is the connection connected to the product
    /// </summary>
    public bool IsProductConnected
    {
      get { return this.InternalConnection.IsProductConnected; }
    }

    /// <summary>
    /// What type of product in on the other end of the connection
    /// </summary>
    public string ProductIdentity
    {
      get { return this.InternalConnection.ProductIdentity; }
    }

    /// <summary>
    /// Returns the wrapped connection's identifier, not this object.
    /// </summary>
    [CLSCompliant(false)]
    public DtlConnectionIdentifier DtlConnectionIdentifier
    {
      get { return this.InternalConnection.DtlConnectionIdentifier; }
    }
  }
}
