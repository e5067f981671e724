using System;
using UnityEngine;

// 보드의 블록(도시) 터치를 지금 도시를 고르고 있는 UI에 넘겨준다.
public class CBlockControllerUI : MonoBehaviour
{
    private Action<short> receiver;
    private bool is_locked;

    // 도시 고르기를 시작한다 (receiver 가 터치된 블록 번호를 받는다).
    public void begin(Action<short> receiver)
    {
        this.receiver = receiver;
        is_locked = false;
    }

    public void end()
    {
        receiver = null;
    }

    // 튜토리얼처럼 정해진 블록만 다루어야 할 때 사용자 터치를 막는다.
    public void lock_controller()
    {
        is_locked = true;
    }

    public void on_touch_block(short block_number)
    {
        if (is_locked || receiver == null)
        {
            return;
        }
        receiver(block_number);
    }
}
