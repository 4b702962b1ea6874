/*
 * Value bundle describing one gacha offer purchase: ids, payment, currency, price, display name,
 * SKU, limit.
 */
using UnityEngine;
using ThriftProtocol;
using ThriftDataModel;

public struct GachaOfferBuyParams
{
	public int gachaId;
	
	public int offerId;
	
	public int paymentType;
	
	public string currencyName;
	
	public int currencyId;
	
	public int offerPrice;
	
	public string displayName;

	public string SKU;
	
	public int offerLimit;
}
