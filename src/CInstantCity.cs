/*
 * Read-only record of a block number, a FEATURE, a cost and the CCity it relates to. Values are
 * fixed by the constructor.
 */
using MarbleGameServer.ReferenceData;
using UnityEngine;

public class CInstantCity
{
    public short number { get; private set; }
    public FEATURE feature { get; private set; }
    public long cost { get; private set; }
    public CCity original_city { get; private set; }

    public CInstantCity(short number, FEATURE feature, long cost, CCity original_city)
    {
        this.number = number;
        this.feature = feature;
        this.cost = cost;
        this.original_city = original_city;
    }
}
