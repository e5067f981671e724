/*
 * Builds scroll-list pages from a count and a callback that adds item number n to a page. Each
 * public method gathers its list and passes it to make_common. make_common asks the maker for the
 * pages, fills slots in order and hides the slots beyond the end. refresh_social_ranking redraws
 * the existing pages without rebuilding them.
 */
using System;
using System.Collections.Generic;
using MarbleGameServer.Community;
using MarbleGameServer.ReferenceData;

// Fills scroll lists page by page: count_per_page items on each page, the unused slots of the last page hidden.
public static class CSalesDeskMaker
{
    // the shop's items of a category
    public static void make(ITEM_CATEGORY category, CScrollListMaker maker, int count_per_page)
    {
        // The dictionary's values are copied, then filtered by category, so items appear in the
        // dictionary's enumeration order.
        List<RefItem> items = new List<RefItem>(CSingletonMonobehaviour<CGameReferences>.Instance.ref_items.Values).FindAll(obj => obj.category == category);
        make_common(maker, items.Count, count_per_page, (page, item_index) => page.add_item(items[item_index]));
    }

    public static void make_common(CScrollListMaker maker, int count, int count_per_page, Action<CScrollListPage, int> add_item)
    {
        // Rounds the page count up. For example, 7 items at 3 per page gives (7 + 2) / 3 = 3
        // pages. With 0 items there are no pages and nothing is filled.
        int page_count = (count + count_per_page - 1) / count_per_page;
        maker.make(page_count);
        for (int p = 0; p < page_count; ++p)
        {
            // Expects the maker to have made at least page_count pages, each with count_per_page
            // slots.
            CScrollListPage page = maker.ActiveItemSlots[p].GetComponent<CScrollListPage>();
            page.reset();
            for (int i = 0; i < count_per_page; ++i)
            {
                // On the last page of the 7-item example, p is 2, so slot 0 holds item 6 while
                // slots 1 and 2 fall past the count and are hidden.
                int item_index = p * count_per_page + i;
                if (item_index < count)
                {
                    // The slot is activated before add_item, so a slot hidden on an earlier build
                    // is shown again.
                    NGUITools.SetActive(page.get_slots()[i].gameObject, true);
                    add_item(page, item_index);
                }
                else
                {
                    page.hide_slot(i);
                }
            }
        }
    }

    // the mails of one sender type, one mail type after another
    public static void make_mailbox(CScrollListMaker maker, int count_per_page, MAIL_SENDER_TYPE sender_type)
    {
        List<CUserMail> mails = new List<CUserMail>();
        // Mails are grouped by MAIL_TYPE in the enum's declared order; within a group they keep
        // the mailbox manager's order.
        foreach (MAIL_TYPE mail_type in Enum.GetValues(typeof(MAIL_TYPE)))
        {
            mails.AddRange(CSingleton<CUserManager>.Instance.Owner.mailbox_manager.get_mails(sender_type, mail_type));
        }
        make_common(maker, mails.Count, count_per_page, (page, item_index) => page.add_item(mails[item_index]));
    }

    public static void make_social_ranking<T>(List<CRankingSlotData> rankings, CScrollListMaker maker, int count_per_page, bool include_owner) where T : CScrollItemSlot
    {
        string owner_id = CSingleton<CUserManager>.Instance.Owner.account_id;
        // When the owner is excluded, rows whose user_id matches the owner's account id are
        // removed into a new list. Otherwise the given list is used as it is.
        List<CRankingSlotData> shown = include_owner ? rankings : rankings.FindAll(obj => obj.user_id != owner_id);
        make_common(maker, shown.Count, count_per_page, (page, item_index) => page.add_item<T>(shown[item_index]));
    }

    public static void refresh_social_ranking(CScrollListMaker maker)
    {
        maker.ActiveItemSlots.ForEach(obj => obj.GetComponent<CScrollListPage>().refresh());
    }

    public static void make_national_ranking(List<CNationalGain> gains, CScrollListMaker maker, int count_per_page)
    {
        make_common(maker, gains.Count, count_per_page, (page, item_index) => page.add_item(gains[item_index]));
    }

    public static void make_battle_gift_list(CScrollListMaker maker, List<RefBattleGift> gifts, int count_per_page)
    {
        make_common(maker, gifts.Count, count_per_page, (page, item_index) => page.add_item(gifts[item_index]));
    }
}
