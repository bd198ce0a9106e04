/*
 * Plays pieces of a level one object at a time, driving trigger, Start and Update messages through
 * Unite with fixed-length images. A star is expected to be taken only by the Velo, and the reptile
 * to run its path only while the bike is near. Cars follow checkPoints and wait according to the
 * kind of point. The truck plays a sound then reloads the level, the finish needs the reptile
 * first, and the HUD's drawing is read back as text. Time in each test comes only from the images
 * it runs: Images(6, 0.5f) is 3 s.
 */
using UnityEngine;
using Xunit;
using static Unite;

// Dans un niveau : les étoiles, le reptile, la circulation, le crash, la fin et le HUD
public class NiveauTests
{
    [Fact]
    public void PrendreUneEtoile()
    {
        Application.LoadLevel("Scene 1");
        Globals.score = 0;
        GameObject velo = Objet("Velo", "Velo", typeof(Collider), typeof(AudioSource));
        GameObject etoile = Objet("Etoile", "Etoile", typeof(Etoile));
        // A collider without the Velo tag must leave the star in place.
        Entrer(etoile, Objet("Caillou", "Untagged", typeof(Collider)));
        Assert.Same(etoile, GameObject.FindGameObjectWithTag("Etoile"));

        Entrer(etoile, velo);
        Assert.Null(GameObject.FindGameObjectWithTag("Etoile"));
        Assert.Equal(1, Globals.score);
        // The pickup is expected to play the sound on the bike's AudioSource.
        Assert.True(velo.GetComponent<AudioSource>().isPlaying);
    }

    // Un reptile en (0, 0, 0) qui court vers (0, 0, 2) puis (0, 0, 4), sans boucler, le vélo en (0, 0, -3)
    static GameObject Reptile()
    {
        Application.LoadLevel("Scene 2");
        // The bike 3 units behind the start is close enough for the reptile to run;
        // LeReptileSArrete moves it away to stop it.
        Objet("Velo", "Velo").transform.position = new Vector3(0, 0, -3);
        GameObject etoile = Objet("Etoile", "Etoile", typeof(Etoile));
        GameObject.Destroy(etoile); // un modèle, hors de la scène
        GameObject reptile = Objet("Reptile", "Reptile", typeof(Animator));
        reptileMove course = reptile.AddComponent<reptileMove>();
        course.etoile = etoile;
        // With loop off the reptile stops at the last point, which LeReptileSArrete checks at z 4.
        course.loop = false;
        course.parcour = new GameObject[] { Objet("Point 1"), Objet("Point 2") };
        course.parcour[0].transform.position = new Vector3(0, 0, 2);
        course.parcour[1].transform.position = new Vector3(0, 0, 4);
        reptile.SendMessage("Start");
        return reptile;
    }

    [Fact]
    public void LeReptileLacheUneEtoile()
    {
        GameObject reptile = Reptile();
        // Six images of 0.5 s take 3 s; the reptile is expected to be at its first point, z 2,
        // with a star dropped 0.15 above and 0.15 short of it.
        Images(6, 0.5f, reptile);
        Assert.Equal(2, reptile.transform.position.z, 3);
        Vector3 etoile = GameObject.FindGameObjectWithTag("Etoile").transform.position;
        Assert.Equal(0, Vector3.Distance(etoile, new Vector3(0, 0.15f, 1.85f)), 4);
    }

    [Fact]
    public void LeReptileSArrete()
    {
        GameObject reptile = Reptile();
        GameObject velo = GameObject.FindGameObjectWithTag("Velo");
        Images(3, 0.5f, reptile);
        velo.transform.position = new Vector3(0, 0, -20);
        // Moved to z -20, the bike is out of reach, and the reptile is expected to hold at z 1.5
        // through the next 2 s.
        Images(4, 0.5f, reptile);
        Assert.Equal(1.5f, reptile.transform.position.z, 3);

        velo.transform.position = new Vector3(0, 0, -3);
        // Back within reach, 10 s is enough to finish the path, after which the cours animation
        // flag is expected to be off.
        Images(20, 0.5f, reptile);
        Assert.Equal(4, reptile.transform.position.z, 3);
        Assert.False(reptile.GetComponent<Animator>().GetBool("cours"));
    }

    static checkPoint Point(string tag, float z)
    {
        // The tag names the point's kind, and each point sits on the z axis, so a car's progress
        // can be read from its z alone.
        GameObject point = Objet(tag, tag, typeof(checkPoint));
        point.transform.position = new Vector3(0, 0, z);
        return point.GetComponent<checkPoint>();
    }

    static GameObject Voiture(params checkPoint[] parcour)
    {
        GameObject voiture = Objet("Voiture", "Vehicule", typeof(Animator), typeof(Collider), typeof(Vehicule));
        voiture.GetComponent<Vehicule>().parcour = parcour;
        return voiture;
    }

    [Fact]
    public void LaVoitureDemarreQuandLeVeloPasse()
    {
        Application.LoadLevel("Scene 4");
        GameObject velo = Objet("Velo", "Velo", typeof(Collider));
        checkPoint attente = Point("Attendre collision", 8);
        GameObject voiture = Voiture(Point("Aller a", 4), attente, Point("Aller a", 12));
        // Disabled, the car is expected not to move during the first two images.
        voiture.GetComponent<Vehicule>().enabled = false;
        GameObject declencheur = Objet("Declencheur", "Untagged", typeof(TriggerBehaviour));
        declencheur.GetComponent<TriggerBehaviour>().vehicule = voiture;
        Envoyer("Start", voiture, declencheur);
        Images(2, 0.5f, voiture);
        Assert.Equal(0, voiture.transform.position.z);

        Entrer(declencheur, velo);
        voiture.SendMessage("Start"); // Unity démarre un script à sa première activation
        Images(20, 0.5f, voiture);
        // 10 s after the trigger, the car has passed the point at 4 and waits at the Attendre
        // collision point at 8.
        Assert.Equal(8, voiture.transform.position.z);

        // The bike entering that point releases the car, which reaches 12 within 4.5 s.
        Entrer(attente.gameObject, velo);
        Images(9, 0.5f, voiture);
        Assert.Equal(12, voiture.transform.position.z);
    }

    [Fact]
    public void LaVoitureAttendSelonLePoint()
    {
        Application.LoadLevel("Scene 4");
        GameObject velo = Objet("Velo", "Velo", typeof(Collider)), bus = Objet("Bus", "Vehicule", typeof(Collider));
        checkPoint stop = Point("Stop", 4), priorite = Point("Priorite", 8), temps = Point("Attendre temps", 12);
        temps.tempsAttente = 1;
        GameObject voiture = Voiture(stop, priorite, temps, Point("Aller a", 16));
        voiture.SendMessage("Start");

        // Occupé par le vélo et le bus, le point retient la voiture ; le bus parti, elle va au point suivant
        void Occuper(checkPoint point, int images)
        {
            Entrer(point.gameObject, velo);
            Entrer(point.gameObject, bus);
            Images(images, 0.5f, voiture);
            Assert.Equal(point.transform.position.z, voiture.transform.position.z);
            Sortir(point.gameObject, bus);
            Images(9, 0.5f, voiture);
            // Points sit 4 apart, so each release is checked as the point's z plus 4 after 9
            // images.
            Assert.Equal(point.transform.position.z + 4, voiture.transform.position.z);
        }

        // Stop : 2 s, puis tant qu'un autre que la voiture y est ; Priorite : tant qu'un autre y est
        Images(12, 0.5f, voiture);
        // A collider with neither the Velo nor the Vehicule tag, which never leaves, is not
        // expected to hold the car at the stop.
        Entrer(stop.gameObject, Objet("Caillou", "Untagged", typeof(Collider)));
        Occuper(stop, 2);
        Occuper(priorite, 3);

        // Attendre temps : son tempsAttente
        Images(3, 0.5f, voiture);
        // After 1.5 s of images the car is still expected at 12, and 4.5 s later at 16.
        Assert.Equal(12, voiture.transform.position.z);
        Images(9, 0.5f, voiture);
        Assert.Equal(16, voiture.transform.position.z);
    }

    [Fact]
    public void LeCrashRechargeLeNiveau()
    {
        Application.LoadLevel("Scene 2");
        GameObject velo = Objet("Velo", "Velo", typeof(Collider));
        GameObject camion = Objet("Camion", "Untagged", typeof(AudioSource), typeof(crash));
        Entrer(camion, Objet("Caillou", "Untagged", typeof(Collider)));
        Images(3, 0.5f, camion);
        // The truck's sound is expected to start only for the Velo; three images with a stone
        // inside keep it silent.
        Assert.False(camion.GetComponent<AudioSource>().isPlaying);

        Entrer(camion, velo);
        Assert.True(camion.GetComponent<AudioSource>().isPlaying);
        Images(2, 0.5f, camion);
        // After the hit, 1 s of images leaves the bike in place; the third image, at 1.5 s, is
        // expected to have reloaded Scene 2, with the bike gone.
        Assert.Same(velo, GameObject.FindGameObjectWithTag("Velo"));
        Images(1, 0.5f, camion);
        Assert.Null(GameObject.FindGameObjectWithTag("Velo"));
        Assert.Equal("Scene 2", Application.loadedLevelName);
    }

    [Fact]
    public void LaFinDuNiveau()
    {
        Application.LoadLevel("Scene 1");
        GameObject velo = Objet("Velo", "Velo", typeof(Collider)), reptile = Objet("Reptile", "Reptile", typeof(Collider));
        End fin = Objet("Arrivee").AddComponent<End>();
        fin.level_to_load = "Scene 2";
        fin.can_to_load = false;
        Entrer(fin.gameObject, velo);
        Assert.Equal("Scene 1", Application.loadedLevelName);

        // The reptile reaching the finish first is what lets the bike's entry load Scene 2.
        Entrer(fin.gameObject, reptile);
        Entrer(fin.gameObject, velo);
        Assert.Equal("Scene 2", Application.loadedLevelName);
    }

    static Texture[] Textures(params string[] noms)
    {
        // One empty Texture per name, so the drawn output can be matched by name.
        Texture[] textures = new Texture[noms.Length];
        for (int i = 0; i < noms.Length; i++)
            textures[i] = new Texture { name = noms[i] };
        return textures;
    }

    [Fact]
    public void LeHUD()
    {
        Application.LoadLevel("Scene 3");
        Screen.width = 800;
        Globals.player_boy = false;
        Globals.mood = true;
        Globals.nbFautes = 3;
        Globals.scoreRoute = 2;
        Globals.score = 4;
        GameObject monde = Objet("Monde", "World");
        GUIManager hud = monde.AddComponent<GUIManager>();
        hud.AvatarBoy = Textures("garcon content", "garcon triste");
        hud.AvatarGirl = Textures("fille contente", "fille triste");
        hud.signals = Textures("fleche droite", "fleche gauche");
        hud.cadre = Textures("cadre")[0];
        hud.star = Textures("etoile")[0];
        monde.SendMessage("Start");
        string ecran = Dessiner(monde);
        // Dessiner captures OnGUI's output as text; with mood true the girl's happy face is
        // expected at x 690 on an 800-wide screen.
        Assert.Contains("Image (690, 10, 100, 100) fille contente", ecran);
        Assert.Contains("Prends les etoiles !\n\n Fais attention aux panneaux!", ecran);
        Assert.Contains("Nombre fautes 3", ecran);
        Assert.Contains("ZigZag 2", ecran);
        Assert.Contains("Texte (50, 70, 100, 30) 4", ecran);

        // setMood is expected to switch to the sad face. The message with its left arrow should
        // still show after 4 s of images and be gone 2 s later.
        hud.setMood();
        hud.sendGuiMessage("Tourne a gauche", false, true);
        Images(4, 1, monde);
        ecran = Dessiner(monde);
        Assert.Contains("fille triste", ecran);
        Assert.Contains("Tourne a gauche", ecran);
        Assert.Contains("fleche gauche", ecran);
        Images(2, 1, monde);
        Assert.DoesNotContain("fleche gauche", Dessiner(monde));
    }
}
