using System.Collections.Generic;
using MarbleGameServer.ReferenceData;
using Xunit;

[Collection("engine in this process")]
public class ReferenceAndPacketTests
{
    [Fact]
    public void parser_pops_in_push_order_with_the_pushed_types_and_restarts_per_parser()
    {
        Dictionary<byte, object> data = new Dictionary<byte, object> { { 0, (byte)PLAY_DATA_TYPE.MOVING }, { 1, (short)7 }, { 2, 1500L }, { 3, "tester1" } };
        CPacketParser parser = CPacketParser.create(data);
        Assert.Equal(PLAY_DATA_TYPE.MOVING, (PLAY_DATA_TYPE)parser.pop_as<byte>());
        short block = parser.pop();
        long money = parser.pop();
        Assert.Equal(7, block);
        Assert.Equal(1500L, money);
        Assert.Equal("tester1", (string)parser.pop());
        Assert.Equal(PLAY_DATA_TYPE.MOVING, (PLAY_DATA_TYPE)(byte)CPacketParser.create(data).pop());
    }

    [Fact]
    public void vip_options_and_prices_follow_the_reference_rows()
    {
        CSingletonMonobehaviour<CGameReferences>.Instance.load();
        Assert.Equal(0, RefVipData.get_vip_option(50, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_JEWEL_RECIPE));
        Assert.Equal(10, RefVipData.get_vip_option(500, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_JEWEL_RECIPE));
        Assert.Equal(850, RefVipData.calc_vip_apply_cost(2500, 1000, RefVipData.VIP_BENEFIT_CODE.DISCOUNT_JEWEL_RECIPE));

        Dictionary<short, RefItem> items = CSingletonMonobehaviour<CGameReferences>.Instance.ref_items;
        Assert.Equal(CURRENCY_TYPE.STAR, items[1002].available_currency_type);
        Assert.Equal(40, items[1002].discountprice_star);
        Assert.Equal(CURRENCY_TYPE.GAME_MONEY, items[1003].available_currency_type);
        Assert.Equal(CURRENCY_TYPE.GAME_POINT, items[5001].available_currency_type);

        Assert.Equal(2, RefCharacterLevel.find_level(1, 150).level);
    }
}
