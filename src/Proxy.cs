/*
 * Holds proxy settings in public, mutable fields. The shorter constructors set Auth to false and
 * both credentials to null.
 */
namespace Jallevex.QQ.QQCore {
  using System;
  using System.Net;

  /// <summary>
  /// Encapsulates a proxy.
  /// </summary>
  public struct Proxy {
    public ProxyType Type;
    public IPEndPoint EndPoint;
    public bool Auth;
    public string Username;
    public string Password;

    public Proxy(ProxyType type, IPEndPoint endPoint, bool auth, string username, string password) {
      this.Type = type;
      this.EndPoint = endPoint;
      this.Auth = auth;
      this.Username = username;
      this.Password = password;
    }

    public Proxy(ProxyType type, IPEndPoint endPoint) : this(type, endPoint, false, null, null) {}
    /// <summary>
    /// Only the type is given here, so EndPoint is left null.
    /// </summary>
    public Proxy(ProxyType type) : this(type, null, false, null, null) {}
  } // struct
} // namespace
