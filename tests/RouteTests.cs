/*
 * Checks lane keeping. A bike fed a heading by the test's listener rides onto lanes of a road
 * piece turned 90 degrees. Globals is expected to record being on the road, the road's name and
 * direction, faults and mood. Crossing intersections and exits with a given entry and exit road
 * adds faults for some pairs. Balade resets the road flags and connects the bike, and Voie builds
 * a lane under the road piece.
 */
using UnityEngine;
using Xunit;
using static Unite;

// Garder la route : les voies, Globals, les carrefours et les sorties
public class RouteTests
{
    // Un vélo relié au simulateur du test, roulant au cap donné, l'objet Globals, et un tronçon tourné de 90°
    static GameObject[] Balade(Simulateur simulateur, float cap, string troncon)
    {
        Application.LoadLevel("Scene 2");
        // These flags are static and outlive each test, so every ride starts off the road with no
        // current road (-1).
        Globals.on_road = Globals.bitten_road = Globals.deja_contre_sens = false;
        Globals.currently_road = -1;
        GameObject velo = Objet("Velo", "Velo", typeof(Reseau), typeof(Collider));
        GameObject globals = Objet("Globals", "Untagged", typeof(Globals));
        Envoyer("Start", velo, globals);
        // Reads the declaration so the listener holds the game's connection before the heading is
        // sent.
        simulateur.Lire();
        simulateur.Envoyer(0, 0, 0, cap, 10);
        GameObject route = Objet(troncon);
        route.transform.rotation = Quaternion.Euler(0, 90, 0);
        return new GameObject[] { velo, globals, route };
    }

    static GameObject Voie(GameObject route, int numero)
    {
        GameObject voie = Objet("Voie " + numero);
        // The lane is a child of the road piece; the test expects type_road and direction_road to
        // match that parent's name and 90 degree turn.
        voie.transform.parent = route.transform;
        voie.AddComponent<RoadBehaviour>().num_road = numero;
        voie.SendMessage("Start");
        return voie;
    }

    [Fact]
    public void GarderLaRoute()
    {
        using Simulateur simulateur = new Simulateur();
        GameObject[] scene = Balade(simulateur, 90, "Route - Ligne droite");
        GameObject voie = Voie(scene[2], 0);
        Entrer(voie, scene[0]);
        // Each image updates the lane, then the bike, then Globals.
        Images(4, 0.5f, voie, scene[0], scene[1]);
        Assert.True(Globals.on_road);
        Assert.Equal("Route - Ligne droite", Globals.type_road);
        Assert.Equal(90, Globals.direction_road, 3);
        // After 2 s on the lane heading the same way as the road, nbFautes is expected at -1 with
        // a good mood; 2.5 s off the road brings it to 1 and a bad mood.
        Assert.Equal(-1, Globals.nbFautes);
        Assert.True(Globals.mood);

        Sortir(voie, scene[0]);
        Images(5, 0.5f, voie, scene[0], scene[1]);
        Assert.False(Globals.on_road);
        Assert.Equal(1, Globals.nbFautes);
        Assert.False(Globals.mood);
    }

    [Fact]
    public void ContreSensEtLigneMordue()
    {
        using Simulateur simulateur = new Simulateur();
        GameObject[] scene = Balade(simulateur, 270, "Route - Ligne droite");
        GameObject voie0 = Voie(scene[2], 0), voie1 = Voie(scene[2], 1);
        Entrer(voie0, scene[0]);
        // Heading 270 on a road turned 90 is the wrong way: no fault is counted yet but mood turns
        // bad, and heading back to 90 restores it.
        Images(4, 0.5f, voie0, voie1, scene[0], scene[1]);
        Assert.Equal(0, Globals.nbFautes);
        Assert.False(Globals.mood);

        simulateur.Envoyer(0, 0, 0, 90, 10);
        Images(1, 0.5f, voie0, voie1, scene[0], scene[1]);
        Assert.True(Globals.mood);

        Entrer(voie1, scene[0]);
        Images(5, 0.5f, voie0, voie1, scene[0], scene[1]);
        // Entering the second lane while still on the first is expected to mark the line as bitten
        // and bring the faults to 2.
        Assert.True(Globals.bitten_road);
        Assert.Equal(2, Globals.nbFautes);
        Assert.False(Globals.mood);
    }

    // Entre par la route donnée, sort par l'autre
    static void Traverser(GameObject carrefour, int entree, int sortie)
    {
        GameObject velo = Objet("Velo", "Velo", typeof(Collider));
        // currently_road is set before the entry and again before the exit, as the road the bike
        // is on at each moment.
        Globals.currently_road = entree;
        Entrer(carrefour, velo);
        Images(1, 0.5f, carrefour);
        Globals.currently_road = sortie;
        Sortir(carrefour, velo);
        Images(1, 0.5f, carrefour);
    }

    [Fact]
    public void SortirDUnCarrefour()
    {
        Application.LoadLevel("Scene 2");
        Globals.nbFautes = 0;
        GameObject intersection = Objet("Route - Intersection", "Untagged", typeof(IntersectionBehaviour));
        GameObject sortie = Objet("Route - Ligne droite avec sortie", "Untagged", typeof(SortieBehaviour));
        Envoyer("Start", intersection, sortie);

        Traverser(intersection, 0, 5);
        Traverser(sortie, 4, 7);
        // Intersection 0 to 5 and exit 4 to 7 are allowed; intersection 2 to 3 and exit 6 to 7 are
        // each expected to add one fault.
        Assert.Equal(0, Globals.nbFautes);

        Traverser(intersection, 2, 3);
        Assert.Equal(1, Globals.nbFautes);
        Traverser(sortie, 6, 7);
        Assert.Equal(2, Globals.nbFautes);
    }
}
