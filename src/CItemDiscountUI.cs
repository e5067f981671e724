/*
 * Shows or hides an item's discount badge by switching all badge parts found by name together. The
 * rate label is filled only when the item's discounted star price differs from its normal one.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;


public class CItemDiscountUI : MonoBehaviour
{
	private UILabel discount_rate_ui;
	private List<GameObject> discount_objects;


	void Awake()
	{
		discount_objects = new List<GameObject>();

		// Each part is optional and only the ones found are switched; the rate label comes only
		// from the first part.
		GameObject img = CGameUtility.find_in( this.gameObject, "img_sale50" );
		if( img != null )
		{
			discount_objects.Add( img );
			discount_rate_ui = img.GetComponent<UILabel>();
		}

		img = CGameUtility.find_in( this.gameObject, "img_sale_bg" );
		if( img != null )
			discount_objects.Add( img );

		img = CGameUtility.find_in( this.gameObject, "img_sale" );
		if( img != null )
			discount_objects.Add( img );
	}


	public void refresh( RefItem refitem )
	{
		if( refitem == null )
		{
			discount_objects.ForEach( (obj) =>
			{
				NGUITools.SetActive( obj, false );
			});
			return;
		}

		// A null item or equal prices hide every part. For example, buy_star 100 and
		// discountprice_star 80 show the badge, with the label reading discount_rate followed by
		// %.
		if( refitem.buy_star != refitem.discountprice_star )
		{
			discount_objects.ForEach( (obj) =>
			{
				NGUITools.SetActive( obj, true );
			});

			discount_rate_ui.text = string.Format( "{0}%", refitem.discount_rate );
		}
		else
		{
			discount_objects.ForEach( (obj) =>
			{
				NGUITools.SetActive( obj, false );
			});
		}
	}
}
