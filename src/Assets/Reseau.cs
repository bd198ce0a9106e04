using UnityEngine;

using System;
using System.Net;
using System.Net.Sockets;


using System.Runtime.InteropServices;

public partial class Reseau : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////////
    // Declaration données structure de communication
    //////////////////////////////////////////////////////////////////////

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    unsafe public struct ETAT_VELO
    {
        /// <summary>
        /// pos starts at offset 8, cap at 20, angleGuidon at 24 and vitesse at 28, for 32 bytes in
        /// all.
        /// </summary>
        public fixed byte bidon[8];         // 8 octets à 0 => 8
        public Vector3 pos;                 // position totale (dont engagemment)        12
        public float cap;                   //                                           4
        public float angleGuidon;           // vue de derriere, positif vers la gauche   4
        public float vitesse;
    };

    /// <summary>
    /// 17 four-byte fields with no padding make 68 bytes. The other end must match this byte for
    /// byte: x at offset 8, h at 20, vitesse at 48, angleGuidon at 52, commandeUnity at 56.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    unsafe public struct MSG_DECLARATION
    {
        public int   longueur;          // taille de toute la structure
        public float dt;                // intervalle de temps depuis la dernière sauvegarde
        public float x, y, z;           // position vélo à l'instant t, cad la fin de la période dt
        public float h, p, r;           // cap, pitch, roll à l'instant t, cad la fin de la période dt
        public int noRoute;
        public int pkRoute;
        public int voieRoute;
        public int deltaCapRoute;
        public float vitesse;
        public float angleGuidon;       // positif vers la gauche
        public int commandeUnity;       // on attend la valeur 999.0 pour valider le decrochage par Unity
        public int angleGuidonCommande; // entier 100 fois plus grand que l'angle en degrés, utilisé dans le cas de manette joystick
        public int accelerateurCommande;
    };

    //////////////////////////////////////////////////////////////////////
    // Fin Déclaration données structure de communication
    //////////////////////////////////////////////////////////////////////


    private int manetteOuPas = 0;

    bool socketReady;
    string Host = "127.0.0.1";
    int Port = 7000;
    Socket mySocket = null;
    /// <summary>
    /// These are static, so one buffer and one message block are shared by every Reseau, for sends
    /// and receives alike.
    /// </summary>
    static unsafe byte[] msgMDV = new byte[sizeof(MSG_DECLARATION)];
    static unsafe MSG_DECLARATION *pMsg = null;
    static ETAT_VELO velo = new ETAT_VELO();

    bool debug = false;

    int tailleRecue = -1;

    bool reset = false;
    unsafe MSG_DECLARATION *pMsgReset = null;
    bool reset2 = false;

    // Use this for initialization
    void Start()
    {
        SetupSocket();
        // If the connection failed, the Send here throws and is caught. socketReady stays false,
        // so Update does nothing and play goes on without the bike.
        EnvoiPremierMessage();
    }
    
    public unsafe void EnvoiPremierMessage()
    {
        try
        {
            ValeursInitiales();

            mySocket.Send(msgMDV, 0, sizeof(MSG_DECLARATION), SocketFlags.None);

            AfficherMessage();
        }
        catch (Exception e)
        {
            Debug.Log("sendFisrtMessage error:" + e);
            CloseSocket();
        }
    }

    public void ResetVelo()
    {        
        // This only sets a flag. The reset goes out in the next Update, which needs
        // SetValeursReset to have been called first.
        reset = true;        
    }

    public void SetupSocket()
    {

        try
        {

            // Connect blocks the frame until it succeeds or is refused.
            mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(Host), Port);
            mySocket.Connect(remoteEP);
            socketReady = true;
        }
        catch (Exception e)
        {
            Debug.Log("Socket error:" + e);
            CloseSocket();
        }
        
    }

    public void CloseSocket()
    {
        if (!socketReady)
            return;

        socketReady = false;

        mySocket.Shutdown(SocketShutdown.Send);
        mySocket.Close();
    }

}
