using UnityEngine;

using System;
using System.Net.Sockets;

using System.Runtime.InteropServices;

// Seconde moitié de Reseau : les messages échangés avec le simulateur de vélo
public partial class Reseau
{
    // état du vélo rendu par Valeurs(), hors du tas géré pour que le pointeur reste valable
    static unsafe ETAT_VELO* pVelo = (ETAT_VELO*)Marshal.AllocHGlobal(sizeof(ETAT_VELO));

    // Lit à chaque image, sans bloquer, les messages arrivés ; le plus récent donne l'état du vélo
    unsafe void Update()
    {
        if (!socketReady)
            return;

        int taille = sizeof(MSG_DECLARATION);
        try
        {
            // The reset goes out before this frame's reads, so states read just after it may still
            // predate it.
            if (reset)
            {
                reset = false;
                // Position and heading come unscaled from SetValeursReset. Only the length and the
                // 999 command are added here.
                pMsgReset->longueur = taille;
                pMsgReset->commandeUnity = 999;
                Marshal.Copy((IntPtr)pMsgReset, msgMDV, 0, taille);
                mySocket.Send(msgMDV, 0, taille, SocketFlags.None);
            }

            // A partial message stays buffered until the next frame.
            while (mySocket.Available >= taille)
            {
                tailleRecue = mySocket.Receive(msgMDV, 0, taille, SocketFlags.None);
                Marshal.Copy(msgMDV, 0, (IntPtr)pMsg, taille);

                // Until a message arrives, the state stays all zeros.
                velo.pos = new Vector3(pMsg->x, pMsg->y, pMsg->z);
                velo.cap = pMsg->h;
                velo.angleGuidon = pMsg->angleGuidon;
                velo.vitesse = pMsg->vitesse;
            }
        }
        catch (Exception e)
        {
            Debug.Log("Update error:" + e);
            CloseSocket();
        }
    }

    public unsafe ETAT_VELO* Valeurs()
    {
        *pVelo = velo;
        return pVelo;
    }

    // Valeurs envoyées au simulateur lors du prochain reset
    public unsafe void SetValeursReset(float x, float y, float z, float h, float p, float r)
    {
        if (pMsgReset == null)
            pMsgReset = (MSG_DECLARATION*)Marshal.AllocHGlobal(sizeof(MSG_DECLARATION));

        *pMsgReset = new MSG_DECLARATION();
        pMsgReset->x = x;
        pMsgReset->y = y;
        pMsgReset->z = z;
        pMsgReset->h = h;
        pMsgReset->p = p;
        pMsgReset->r = r;
    }

    // Déclaration du vélo : il part de la place de l'avatar (position * 10, comme Mouvement la divise)
    unsafe void ValeursInitiales()
    {
        if (pMsg == null)
            pMsg = (MSG_DECLARATION*)Marshal.AllocHGlobal(sizeof(MSG_DECLARATION));

        *pMsg = new MSG_DECLARATION();
        pMsg->longueur = sizeof(MSG_DECLARATION);
        // An avatar at x 1.5 is declared at 15.
        pMsg->x = transform.position.x * 10;
        pMsg->y = transform.position.y * 10;
        pMsg->z = transform.position.z * 10;
        pMsg->h = transform.rotation.eulerAngles.y;
        Marshal.Copy((IntPtr)pMsg, msgMDV, 0, sizeof(MSG_DECLARATION));
    }

    unsafe void AfficherMessage()
    {
        Debug.Log("Declaration envoyee : longueur " + pMsg->longueur + ", position (" + pMsg->x + ", " + pMsg->y + ", " + pMsg->z + "), cap " + pMsg->h);
    }
}
