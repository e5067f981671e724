using UnityEngine;

// The client's version, against which the gateway's version and the patch folders are compared.
public class CClientVersionUI : MonoBehaviour
{
    public static int db_client_version = 100;
}
