// Exemple : tient le rôle de Unity pour une scène de balade, et rien de plus.
// Il construit la scène avec les vraies classes, appelle Start une fois puis Update à chaque image
// pendant quelques secondes en temps réel, puis écrit la place et le cap du vélo, et le HUD (OnGUI).
// Les images et la police sont des remplaçants vides, nommés d'après ce qu'ils montrent.
using System;
using System.Threading;
using UnityEngine;

class Exemple
{
    static void Main()
    {
        Application.LoadLevel("Scene 1");
        Screen.width = 1024;
        Screen.height = 768;
        Globals.player_boy = true;

        GameObject velo = new GameObject("Garcon");
        velo.tag = "Velo";
        velo.AddComponent<Reseau>();
        Mouvement mouvement = velo.AddComponent<Mouvement>();
        mouvement.gars = true;
        mouvement.guidon = new GameObject("Guidon");
        velo.AddComponent<gestionScore>();
        velo.AddComponent<Animator>();
        velo.AddComponent<AudioSource>();
        velo.AddComponent<Collider>();

        GameObject globals = new GameObject("Globals");
        globals.AddComponent<Globals>();

        GameObject monde = new GameObject("Monde");
        monde.tag = "World";
        GUIManager hud = monde.AddComponent<GUIManager>();
        hud.AvatarBoy = new Texture[] { Image("garcon content"), Image("garcon triste") };
        hud.AvatarGirl = new Texture[] { Image("fille contente"), Image("fille triste") };
        hud.signals = new Texture[] { Image("fleche droite"), Image("fleche gauche") };
        hud.cadre = Image("cadre");
        hud.star = Image("etoile");
        hud.krash = new Font { name = "krash" };

        GameObject cam = new GameObject("Camera");
        cam.AddComponent<camera>().aSuivre = velo;

        GameObject[] scene = { velo, globals, monde, cam };
        foreach (GameObject o in scene)
            o.SendMessage("Start");
        DateTime debut = DateTime.Now, avant = debut;
        while ((DateTime.Now - debut).TotalSeconds < 3)
        {
            Thread.Sleep(20);
            Time.deltaTime = (float)(DateTime.Now - avant).TotalSeconds;
            Time.timeSinceLevelLoad += Time.deltaTime;
            avant = DateTime.Now;
            foreach (GameObject o in scene)
                o.SendMessage("Update");
        }

        Vector3 p = velo.transform.position;
        Console.WriteLine("Velo en (" + p.x + ", " + p.y + ", " + p.z + "), cap " + velo.transform.rotation.eulerAngles.y);
        monde.SendMessage("OnGUI");
    }

    static Texture Image(string nom) { return new Texture { name = nom }; }
}
