/*
 * Carries a SHOP_DATA_EVENT. The constructor keeps the shop_data_event sub-message, and
 * ProcessEvent hands the whole protobuf object to the event service. For logging, ToString calls
 * GetInfo with extended set to false, which prints only shop_id and shop_version. The extended
 * path also walks the shop item tree.
 */
using System;
using System.Linq;
using System.Text;
using Planet.Service.Network;

namespace Planet.Model.Network.Protobuf.Event
{
  public class ShopDataEvent : ProtoEvent
  {
    private readonly protocol.pShopDataEvent _event;

    protected override protocol.pMessage.Type EventType
    {
      get { return protocol.pMessage.Type.SHOP_DATA_EVENT; }
    }

    public override bool Logging
    {
      get { return true; }
    }


    public ShopDataEvent(protocol.pMessage message) : base(message)
    {
      protocol.pShopDataEvent shopDataEvent = message.shop_data_event;
      if (shopDataEvent != null)
        _event = shopDataEvent;
    }

    public override void ProcessEvent(IProcessEventService processEventService)
    {
      processEventService.ProcessShopDataEvent(_event);
    }

    public override String ToString()
    {
      return GetInfo(false);
    }

    /// <summary>
    /// With extended set to true, a blank line follows the header and AppendItem writes each
    /// top-level shop item on its own line, followed by its subitems.
    /// </summary>
    private string GetInfo(bool extended)
    {
      var info = new StringBuilder(
        String.Format("{0}: [shop_id:{1}, shop_version:{2}]",
          EventType, _event.shop_id, _event.shop_version));

      if (extended)
      {
        info.Append("\r\n\r\n");
        foreach (var item in _event.shop)
          AppendItem(info, item);
      }

      return info.ToString();
    }

    /// <summary>
    /// Writes one item line indented by sub tabs, then recurses into the item's subitems with sub
    /// plus one. An item whose child has its own child therefore prints at depths 0, 1 and 2, and
    /// recursion goes as deep as the tree does.
    /// </summary>
    private static void AppendItem(StringBuilder sb, protocol.pShopItem item, int sub = 0)
    {
      for (var i = 0; i < sub; i++)
        sb.Append("\t");

      sb.Append("[id: ");
      sb.Append(item.id);
      sb.Append("; name: ");
      sb.Append(item.name);
      sb.Append("; type: ");
      sb.Append(item.type);
      sb.Append("; product_id: ");
      sb.Append(item.product_id);
      sb.Append("; product_idSpecified: ");
      sb.Append(item.product_idSpecified);
      sb.Append("; quantity: ");
      sb.Append(item.quantity);
      sb.Append("; price: ");
      sb.Append(item.price);
      sb.Append("; priceSpecified: ");
      sb.Append(item.priceSpecified);
      sb.Append("; item: ");
      sb.Append(item.item);
      sb.Append("; subitems.Count: ");
      sb.Append(item.subitems.Count);
      sb.AppendLine("]");
      sub++;
      foreach (var c in item.subitems)
        AppendItem(sb, c, sub);
    }
  }
}
