// Remplaçant simple du simulateur de vélo : l'appareil et son serveur ne sont pas refaits.
// Il écoute sur 127.0.0.1, port 7000 ou celui donné. Pour chaque jeu qui se connecte, il lit la déclaration,
// part de sa position et de son cap, puis toutes les 20 ms envoie l'état d'un vélo roulé à la vitesse (km/h)
// et à l'angle de guidon (degrés, positif vers la gauche) donnés. Un message portant commandeUnity = 999
// replace le vélo à sa position et à son cap. Il tourne jusqu'à ce qu'on l'arrête.
// Usage : SimulateurVelo vitesse angleGuidon [port]
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class SimulateurVelo
{
    const int TAILLE = 68;           // taille de MSG_DECLARATION
    const float DT = 0.02f;          // période d'envoi, en secondes
    const float EMPATTEMENT = 1.0f;  // distance entre les roues, en mètres

    static float vitesse, angleGuidon;

    static void Main(string[] args)
    {
        vitesse = float.Parse(args[0], CultureInfo.InvariantCulture);
        angleGuidon = float.Parse(args[1], CultureInfo.InvariantCulture);
        int port = args.Length > 2 ? int.Parse(args[2]) : 7000;

        TcpListener ecoute = new TcpListener(IPAddress.Loopback, port);
        ecoute.Start();
        Console.WriteLine("Simulateur de velo sur 127.0.0.1:" + port + ", " + vitesse + " km/h, guidon " + angleGuidon);
        while (true)
        {
            Socket jeu = ecoute.AcceptSocket();
            new Thread(() => Piloter(jeu)).Start();
        }
    }

    static void Piloter(Socket jeu)
    {
        byte[] msg = new byte[TAILLE];
        float x = 0, y = 0, z = 0, h = 0;

        // Met le vélo à la position et au cap du message reçu
        void Placer(string quoi)
        {
            x = Valeur(msg, 8); y = Valeur(msg, 12); z = Valeur(msg, 16); h = Valeur(msg, 20);
            Console.WriteLine(quoi + " en (" + x + ", " + y + ", " + z + "), cap " + h);
        }

        try
        {
            Lire(jeu, msg);
            Placer("Velo declare");
            while (true)
            {
                while (jeu.Available >= TAILLE)
                {
                    Lire(jeu, msg);
                    if (BitConverter.ToInt32(msg, 56) == 999)
                        Placer("Reset");
                }

                // le guidon tourné à gauche fait baisser le cap ; cap 0 vers +z, cap 90 vers +x
                float distance = vitesse / 3.6f * DT;
                h -= (float)(distance * Math.Tan(angleGuidon * Math.PI / 180) / EMPATTEMENT * 180 / Math.PI);
                h = (h % 360 + 360) % 360;
                x += distance * (float)Math.Sin(h * Math.PI / 180);
                z += distance * (float)Math.Cos(h * Math.PI / 180);

                Array.Clear(msg);
                BitConverter.TryWriteBytes(msg.AsSpan(0), TAILLE);
                float[] etat = { DT, x, y, z, h };
                for (int i = 0; i < etat.Length; i++)
                    BitConverter.TryWriteBytes(msg.AsSpan(4 + 4 * i), etat[i]);
                BitConverter.TryWriteBytes(msg.AsSpan(48), vitesse);
                BitConverter.TryWriteBytes(msg.AsSpan(52), angleGuidon);
                jeu.Send(msg);
                Thread.Sleep((int)(DT * 1000));
            }
        }
        catch (SocketException)
        {
            Console.WriteLine("Jeu deconnecte");
        }
        jeu.Close();
    }

    static float Valeur(byte[] msg, int decalage) { return BitConverter.ToSingle(msg, decalage); }

    // Lit un message entier
    static void Lire(Socket jeu, byte[] msg)
    {
        for (int lu = 0, n; lu < msg.Length; lu += n)
            if ((n = jeu.Receive(msg, lu, msg.Length - lu, SocketFlags.None)) == 0)
                throw new SocketException((int)SocketError.ConnectionReset);
    }
}
