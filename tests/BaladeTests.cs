/*
 * Drives Reseau against the test's own listener, which stands in for the bike simulator. The tests
 * check what reaches the avatar, what the game sends on a reset, that the game runs with no
 * listener, and the zigzag score. Each test with a listener opens it before Start, reads the
 * declaration with Lire, then feeds states with Envoyer. One or more images follow each state so
 * Reseau.Update picks it up.
 */
using UnityEngine;
using Xunit;
using static Unite;

// La balade : le vélo relié au simulateur (ici le test, qui écoute à sa place) et le score du zigzag
public class BaladeTests
{
    /// <summary>
    /// Both kinds of avatar get the Velo tag, an Animator and a Mouvement with its own handlebar
    /// object; only the extra component types passed in differ.
    /// </summary>
    static GameObject Avatar(bool gars, params System.Type[] composants)
    {
        GameObject avatar = Objet(gars ? "Garcon" : "Fille", "Velo", composants);
        avatar.AddComponent<Animator>();
        Mouvement mouvement = avatar.AddComponent<Mouvement>();
        mouvement.gars = gars;
        mouvement.guidon = Objet("Guidon");
        return avatar;
    }

    [Fact]
    public void RoulerAvecLeSimulateur()
    {
        using Simulateur simulateur = new Simulateur();
        Application.LoadLevel("Scene 1");
        Globals.player_boy = true;
        GameObject fille = Avatar(false), garcon = Avatar(true, typeof(Reseau));
        Envoyer("Start", fille, garcon);
        // Reading the 68-byte declaration here also accepts the game's connection, which Envoyer
        // needs before it can send anything.
        Assert.Equal(68, simulateur.Lire().longueur);

        simulateur.Envoyer(100, 20, 50, 90, 40);
        Images(1, 0.02f, fille, garcon);
        // Both avatars carry the Velo tag; with player_boy true the test expects the boy to be the
        // one still found by that tag after Start and one image.
        Assert.Same(garcon, GameObject.FindGameObjectWithTag("Velo"));
        Vector3 position = garcon.transform.position;
        // Positions come in at a tenth: ValeursInitiales multiplies by 10 when declaring, and
        // (100, 20, 50) from the simulator is expected to land at (10, 2, 5).
        Assert.Equal((10f, 2f, 5f), (position.x, position.y, position.z));
        Assert.Equal(90, garcon.transform.rotation.eulerAngles.y, 3);
        Assert.Equal(2, garcon.GetComponent<Animator>().speed);
    }

    [Fact]
    public void RemettreLeVeloAZero()
    {
        using Simulateur simulateur = new Simulateur();
        Application.LoadLevel("Scene 1");
        GameObject velo = Objet("Velo", "Velo", typeof(Reseau));
        velo.SendMessage("Start");
        simulateur.Lire();

        velo.GetComponent<Reseau>().SetValeursReset(8, -75, -75, 30, 0, 0);
        velo.GetComponent<Reseau>().ResetVelo();
        // The reset message is only sent from Reseau.Update, so one image must run before the
        // listener can read it.
        Images(1, 0.02f, velo);
        Reseau.MSG_DECLARATION reset = simulateur.Lire();
        Assert.Equal(999, reset.commandeUnity);
        Assert.Equal((8f, -75f, -75f, 30f), (reset.x, reset.y, reset.z, reset.h));
    }

    [Fact]
    public void RoulerSansSimulateur()
    {
        Application.LoadLevel("Scene 1");
        Globals.player_boy = true;
        GameObject garcon = Avatar(true, typeof(Reseau));
        garcon.SendMessage("Start");
        // No listener is open on port 7000 here; the test only requires that Start and three
        // images run without an exception and that the avatar keeps its tag.
        Images(3, 0.02f, garcon);
        Assert.Same(garcon, GameObject.FindGameObjectWithTag("Velo"));
    }

    [Fact]
    public void LeScoreDuZigZag()
    {
        using Simulateur simulateur = new Simulateur();
        Application.LoadLevel("Scene 1");
        GameObject velo = Objet("Velo", "Velo", typeof(Reseau), typeof(gestionScore));
        velo.SendMessage("Start");
        simulateur.Lire();

        // 2 s droit : -5 + (0 - 40) / 10 ne descend pas sous 0 ; puis 2 s en zigzag : 240° de virages, + 20
        foreach (float cap in new float[] { 0, 0, 0, 0, 0, 60, 0, 60, 0, 0 })
        {
            // One image per state, so each heading is seen by one Update over 0.5 s before the
            // next state arrives.
            simulateur.Envoyer(0, 0, 0, cap, 10);
            Images(1, 0.5f, velo);
        }
        Assert.Equal(20, Globals.scoreRoute);
    }
}
