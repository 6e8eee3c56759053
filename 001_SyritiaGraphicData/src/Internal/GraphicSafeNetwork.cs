namespace Syritia.GraphicData.Internal
{
  using System;
  using Syritia.GraphicData.Internal;
  using System.Drawing;

  /// <summary>
  /// Implementation of IGraphicNetwork
  /// </summary>
  public class GraphicSafeNetwork : GraphicObject, IGraphicSafeNetwork
  {
    #region private

    private String safeNetworkName;
    private bool isSafeNetworkBottom;
    private bool locked;
    private bool certified;
    /// <summary>
    /// Unsigned 32-bit so that every checksum bit pattern fits without sign issues when it is
    /// serialized.
    /// </summary>
    private UInt32 netWorkCRC;
    private RectangleF sourceRect = new RectangleF();
    /// <summary>
    /// Default(DateTime) stands for "never certified" until a value is set; Certified is a separate
    /// flag and is not kept in step with this field here.
    /// </summary>
    private DateTime certifiedTimeStamp;
    private String certifyingUser;

    #endregion

    /// <summary>
    /// Name of this Safety Network
    /// </summary>
    public string SafeNetworkName
    {
      get { return safeNetworkName; }
      set { safeNetworkName = value; }
    }
    /// <summary>
    /// Indicates, if this Safety Netweork closes the page.
    /// </summary>
    public bool IsSafeNetworkBottom
    {
      get { return isSafeNetworkBottom; }
      set { isSafeNetworkBottom = value; }
    }
    /// <summary>
    /// True, if this Safety Network is locked.
    /// </summary>
    public bool Locked
    {
      get { return locked; }
      set { locked = value; }
    }
    /// <summary>
    /// True, if this Safety Network is certified.
    /// </summary>
    public bool Certified
    {
      get { return certified; }
      set { certified = value; }
    }
    /// <summary>
    /// The Crc of this Safety Network.
    /// </summary>
    public UInt32 NetworkCrc
    {
      get { return netWorkCRC; }
      set { netWorkCRC = value; }
    }
    /// <summary>
    /// The Rectangle of the certified network.
    /// </summary>
    public RectangleF SourceRect
    {
      get { return sourceRect; }
      set {
        // A new RectangleF is built from the parts; since RectangleF is a value type this gives
        // the same result as storing the value directly.
        sourceRect = new RectangleF(value.Left, value.Top, value.Width, value.Height);
      }
    }
    /// <summary>
    /// Timestamp of the certification.
    /// </summary>
    public DateTime CertifiedTimeStamp
    {
      get { return certifiedTimeStamp; }
      set { certifiedTimeStamp = value; }
    }
    /// <summary>
    /// User who performed the certification.
    /// </summary>
    public string CertifyingUser
    {
      get { return certifyingUser; }
      set { certifyingUser = value; }
    }
  }
}
