/*
 * Standard popup model that carries a list of gacha bonus items.
 */
using System.Collections.Generic;
using ThriftProtocol;

public class GachaBonusPopupModel : StandardPopupDataModel
{
    public List<GachaExtraItem> bonusItems;
    public GachaBonusPopupModel() : base()
    {

    }
}
