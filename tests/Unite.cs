/*
 * Stands in for Unity's engine loop in the tests. Objet builds tagged objects with components.
 * Envoyer, Images, Entrer and Sortir deliver lifecycle and trigger messages, and Dessiner reads
 * OnGUI's output back. Simulateur listens on the loopback port the game connects to, accepts the
 * game on its first Lire, and trades 68-byte MSG_DECLARATION messages with it; a test must call
 * Lire before Envoyer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

// Globals et la scène sont statiques : les tests passent un à un
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Tient le rôle de Unity dans les tests : construit les objets et leur envoie ses messages
static class Unite
{
    public static GameObject Objet(string nom, string tag = "Untagged", params Type[] composants)
    {
        GameObject objet = new GameObject(nom);
        objet.tag = tag;
        foreach (Type composant in composants)
            objet.AddComponent(composant);
        return objet;
    }

    public static void Envoyer(string message, params GameObject[] objets)
    {
        foreach (GameObject objet in objets)
            objet.SendMessage(message);
    }

    public static void Images(int nombre, float dt, params GameObject[] objets)
    {
        for (int i = 0; i < nombre; i++)
        {
            // Each image sets deltaTime and advances timeSinceLevelLoad by the same dt before
            // Update, so ten images of 0.5 s add 5 s; objects update in the order given.
            Time.deltaTime = dt;
            Time.timeSinceLevelLoad += dt;
            Envoyer("Update", objets);
        }
    }

    /// <summary>
    /// Passes the entering object's Collider, so trigger scripts see that collider as the visitor.
    /// </summary>
    public static void Entrer(GameObject dans, GameObject qui) { dans.SendMessage("OnTriggerEnter", qui.GetComponent<Collider>()); }

    public static void Sortir(GameObject de, GameObject qui) { de.SendMessage("OnTriggerExit", qui.GetComponent<Collider>()); }

    // Ce que OnGUI dessine
    public static string Dessiner(GameObject objet)
    {
        TextWriter sortie = Console.Out;
        StringWriter ecran = new StringWriter();
        Console.SetOut(ecran);
        try
        {
            objet.SendMessage("OnGUI");
        }
        finally
        {
            // Restored in finally so a throwing OnGUI does not leave Console redirected for later
            // tests.
            Console.SetOut(sortie);
        }
        return ecran.ToString();
    }
}

// Écoute sur 127.0.0.1:7000 à la place du simulateur de vélo
class Simulateur : IDisposable
{
    /// <summary>
    /// A fixed port freed by Dispose, so each test's using block must end before the next test
    /// opens it.
    /// </summary>
    TcpListener ecoute = new TcpListener(IPAddress.Loopback, 7000);
    Socket jeu;

    public Simulateur() { ecoute.Start(); }

    public Reseau.MSG_DECLARATION Lire()
    {
        if (jeu == null)
        {
            // The game's connection made at Start waits in the listener's backlog until this
            // accept.
            jeu = ecoute.AcceptSocket();
            // A missing message then fails the test after 5 s instead of hanging; a zero-byte read
            // means the game closed and fails the assertion.
            jeu.ReceiveTimeout = 5000;
        }
        byte[] msg = new byte[68];
        for (int lu = 0, n; lu < msg.Length; lu += n)
            Assert.NotEqual(0, n = jeu.Receive(msg, lu, msg.Length - lu, SocketFlags.None));
        // Reinterprets the bytes as the struct, whose layout must match the 68 bytes read.
        return MemoryMarshal.Read<Reseau.MSG_DECLARATION>(msg);
    }

    // Envoie l'état du vélo, puis lui laisse le temps d'arriver
    public void Envoyer(float x, float y, float z, float cap, float vitesse)
    {
        Reseau.MSG_DECLARATION etat = new Reseau.MSG_DECLARATION { longueur = 68, x = x, y = y, z = z, h = cap, vitesse = vitesse };
        jeu.Send(MemoryMarshal.AsBytes(MemoryMarshal.CreateReadOnlySpan(ref etat, 1)));
        // Reseau.Update reads only bytes already available, so the pause lets the state arrive
        // before the next image.
        Thread.Sleep(50);
    }

    public void Dispose()
    {
        if (jeu != null)
            jeu.Close();
        ecoute.Stop();
    }
}
