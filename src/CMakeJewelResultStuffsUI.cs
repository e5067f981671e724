/*
 * Shows a jewel recipe's stuffs as a row of up to four sprites: Awake caches the jewel_img_ child
 * sprites, and refresh hides them all, expands each stuff by its quantity and shows one sprite per
 * unit in recipe order.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMakeJewelResultStuffsUI : MonoBehaviour
{
    //결과물+재료들 이미지 갯수는 최대 4개라 고정
    readonly int MAX_STUFF_IMG_COUNT = 4;

    List<UISprite> stuffs_img; //결과물+재료들 이미지스프라이트

    void Awake()
    {
        // refresh uses this list, so it depends on Awake having run first.
        stuffs_img = new List<UISprite>();


        for (int i = 0; i < MAX_STUFF_IMG_COUNT; ++i)
        {
            // D2 pads i+1 to two digits, so i=0 looks up jewel_img_01.
            stuffs_img.Add(CGameUtility.find_in(gameObject, string.Format("jewel_img_{0:D2}",i+1)).GetComponent<UISprite>());            
        }
    }

    //결과물+재료들 표시 (기본 레시피 형태로 표시)
    public void refresh(MarbleGameServer.ReferenceData.RefJewelRecipe refrecipe)
    {
        //일단 숨겨
        stuffs_img.ForEach(obj => NGUITools.SetActive(obj.gameObject, false));

        //보일 스프라이트 이름과 갯수 
        List<MarbleGameServer.ReferenceData.RefJewel> stuffs_resource = new List<MarbleGameServer.ReferenceData.RefJewel>();
        for (int i = 0; i < refrecipe.ref_stuffs.Count; ++i)
        {
            // Stuffs A with quantity 2 and B with quantity 1 expand to A, A, B and fill three
            // images.
            for (int j = 0; j < refrecipe.stuff_quantity[i]; ++j)
            {
                stuffs_resource.Add(refrecipe.ref_stuffs[i]);
            }
        }

        //보여줌
        for (int i = 0; i < stuffs_resource.Count; ++i)
        {
            // Images past the expanded count stay hidden from the earlier pass.
            NGUITools.SetActive(stuffs_img[i].gameObject, true);
            stuffs_img[i].spriteName = stuffs_resource[i].resource;            
            stuffs_img[i].MakePixelPerfect(); //이미지 자체 크기로 바꿔줌
        }       
    }
}
