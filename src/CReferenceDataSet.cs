/*
 * Holds one board's reference data: block data built at construction, plus chance cards keyed by
 * id and missions in read order. The load methods only register callbacks with a loader under a
 * tag name. The collections stay empty until the loader calls those callbacks with text, which is
 * read as XML records and filtered by is_service before each record is stored.
 */
using UnityEngine;
using System.Collections.Generic;
using MarbleGameServer.ReferenceData;

public class CReferenceDataSet
{
    public CReferenceDataSet( string board_resource_name )
    {
        block_datas = new CBlockDatas( board_resource_name );
        ref_chancecards = new Dictionary<short, RefChanceCard>();
        ref_missions = new List<RefMission>();
    }

    public CBlockDatas block_datas { get; private set; }
    public Dictionary<short, RefChanceCard> ref_chancecards { get; private set; }
    public List<RefMission> ref_missions { get; private set; }
    
    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so a second in-service card with the same id stops
    /// the read at that card.
    /// </summary>
    private void add_chancecard( short card_id, RefChanceCard card )
    {
        ref_chancecards.Add( card_id, card );
    }

    public void load_chancecard( CReferenceLoader loader, string tagname )
    {
        Debug.Log( "chance card tag name " + tagname );
        // The closure captures tagname, so the same name keys the loader entry and is passed on to
        // the XML reader.
        loader.add_func(
            tagname,
            delegate ( string text ) {
                CSingleton<CMirotraXmlReader>.Instance.read_from_xml( text, tagname, delegate ( Dictionary<string, string> param ) {
                    if ( CSingletonMonobehaviour<CGameReferences>.Instance.is_service( param ) == false ) {
                        return;
                    }
                    var reference = new RefChanceCard( param );
                    add_chancecard( reference.id, reference );
                } );
            } );
    }

    public void load_mission( CReferenceLoader loader, string tagname )
    {
        loader.add_func(
            tagname,
            delegate ( string text ) {
                CSingleton<CMirotraXmlReader>.Instance.read_from_xml( text, tagname, delegate ( Dictionary<string, string> param ) {
                    if ( CSingletonMonobehaviour<CGameReferences>.Instance.is_service( param ) == false ) {
                        return;
                    }
                    var reference = new RefMission( param );
                    // Missions have no key, so duplicates are kept and the list follows XML order.
                    ref_missions.Add( reference );
                } );
            } );
    }
}
