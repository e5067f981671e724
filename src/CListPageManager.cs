/*
 * Splits a ranking list into 1-based pages of 50 rows. make_paged_list must be called first,
 * because it sets the source list that move_next and move_prev read. Every call returns the same
 * list instance, cleared and refilled, so a caller holding it sees it change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CListPageManager
{
	readonly int MAX_ROWCOUNT_PER_PAGE = 50;
	private int current_page;
	private int max_page;
	private List<CRankingSlotData> source_list;
	private List<CRankingSlotData> paged_list;
	
	public CListPageManager ()
	{
		paged_list = new List<CRankingSlotData> ();
	}

	public List<CRankingSlotData> make_paged_list (List<CRankingSlotData> list)
	{
		source_list = list;
		current_page = 1;
		max_page = 0;
		make_page ();

		return paged_list;
	}

	public bool can_move_next()
	{
		return current_page < max_page; //-当前页要小于最大页才可以切换到下一页
	}

	public bool can_move_prev()
	{
		return current_page > 1; //-当前页大于1才可以切换到前一页
	}

	public List<CRankingSlotData> move_next()
	{
		if (can_move_next () == true)
		{
			current_page++;
			make_page();
		}

		return paged_list;
	}

	public List<CRankingSlotData> move_prev()
	{
		if (can_move_prev () == true) {
			current_page--;
			make_page();
		}

		return paged_list;
	}

	void make_page()
	{
		paged_list.Clear();
		// This is recomputed on each page build. For example, 120 rows give 3 pages, and page 3
		// spans indexes 100 to 149, clamped below to 119. An empty source gives 0 pages and an
		// empty result.
		max_page = Mathf.CeilToInt ((float)source_list.Count / (float)MAX_ROWCOUNT_PER_PAGE);
		if (source_list.Count <= 0)
		{
			return;
		}
		
		int begin_index = (current_page - 1) * MAX_ROWCOUNT_PER_PAGE;
		int end_index = begin_index + MAX_ROWCOUNT_PER_PAGE - 1;
		
		// clamping end_index
		if (end_index >= source_list.Count)
		{
			end_index = source_list.Count - 1;
		}

		for (int i = begin_index; i <= end_index; i++)
		{
			paged_list.Add(source_list[i]);
		}
	}
}
