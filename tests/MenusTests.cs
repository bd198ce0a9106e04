/*
 * Exercises the menu scripts by sending the mouse and lifecycle messages Unity would send.
 * Choosing the avatar moves a shared light and sets Globals.player_boy, and level buttons load
 * scenes. The score screen writes its texts from Globals. In the sign quiz, panels are selected
 * before OK chooses between loading MenuScore and showing the retry controls. Quiz builds the
 * scene that the last two tests share.
 */
using UnityEngine;
using Xunit;
using static Unite;

// Les menus : l'avatar, le niveau, l'écran des scores et le quiz des panneaux
public class MenusTests
{
    [Fact]
    public void ChoisirLAvatar()
    {
        Application.LoadLevel("MenuSelectionPerso");
        Globals.player_boy = true;
        GameObject lumiere = Objet("Lumiere");
        // Both selectors share one light, so each click must move the same object: the test
        // expects y 9 for the boy and -19 for the girl.
        GameObject garcon = Objet("Garcon", "Garcon", typeof(slectionPerso)), fille = Objet("Fille", "Fille", typeof(slectionPerso));
        garcon.GetComponent<slectionPerso>().lumiere = lumiere;
        fille.GetComponent<slectionPerso>().lumiere = lumiere;
        Envoyer("Start", garcon, fille);
        Assert.Equal(9, lumiere.transform.position.y);

        fille.SendMessage("OnMouseDown");
        Assert.False(Globals.player_boy);
        Assert.Equal(-19, lumiere.transform.position.y);

        garcon.SendMessage("OnMouseDown");
        Assert.True(Globals.player_boy);
        Assert.Equal(9, lumiere.transform.position.y);
    }

    [Fact]
    public void ChoisirLeNiveau()
    {
        Application.LoadLevel("MenuSelctionNiveau");
        Objet("Niveau 3", "Untagged", typeof(selectionNiveau)).SendMessage("OnMouseDown");
        Assert.Equal("Scene 3", Application.loadedLevelName);

        // A button named Credits is expected to load nothing, leaving Scene 3 in place.
        Objet("Credits", "Untagged", typeof(selectionNiveau)).SendMessage("OnMouseDown");
        Assert.Equal("Scene 3", Application.loadedLevelName);
    }

    [Fact]
    public void LEcranDesScores()
    {
        Application.LoadLevel("MenuScore");
        Globals.score = 5;
        Globals.scoreRoute = 2;
        Globals.nbFautes = 1;
        string[] noms = { "Total", "Parcour", "Etoile", "Titre" };
        // With score 5, scoreRoute 2 and nbFautes 1, the expected texts show a total of 2 and both
        // penalties as negative numbers.
        string[] textes = { "Total : 2", "ZigZag : -2 |  Fautes : -1", "Etoiles : 5", "rien" };
        for (int i = 0; i < noms.Length; i++)
        {
            // Each text object gets a TextMesh and the Text script, which is expected to fill the
            // TextMesh according to the object's name at Start.
            GameObject texte = Objet(noms[i], "Untagged", typeof(TextMesh), typeof(Text));
            texte.SendMessage("Start");
            Assert.Equal(textes[i], texte.GetComponent<TextMesh>().text);
        }

        Objet("OK", "Untagged", typeof(ScoreOK)).SendMessage("OnMouseDown");
        Assert.Equal("MenuSelctionNiveau", Application.loadedLevelName);
        // MenuScore is loaded again so the second button's effect is not hidden by the first's.
        Application.LoadLevel("MenuScore");
        Objet("Recommencer", "Untagged", typeof(Recommencer)).SendMessage("OnMouseDown");
        Assert.Equal("MenuSelctionNiveau", Application.loadedLevelName);
    }

    // Un quiz : un bon panneau, un mauvais, le bouton OK, le texte et le bouton recommencer cachés
    static OK Quiz()
    {
        Application.LoadLevel("Scene 3");
        GameObject lumiere = Objet("Lumiere", "Lumiere");
        GameObject.Destroy(lumiere); // un modèle, hors de la scène
        OK ok = Objet("OK").AddComponent<OK>();
        ok.bonneReponce = new slectionPaneau[] { Objet("Stop").AddComponent<slectionPaneau>() };
        ok.mauvaiseReponce = new slectionPaneau[] { Objet("Sens interdit").AddComponent<slectionPaneau>() };
        // Both panels share one template light.
        ok.bonneReponce[0].lumiere = ok.mauvaiseReponce[0].lumiere = lumiere;
        ok.text = Objet("Texte");
        ok.recommencer = Objet("Recommencer");
        ok.text.SetActive(false);
        ok.recommencer.SetActive(false);
        return ok;
    }

    [Fact]
    public void LeQuizDesPanneaux()
    {
        OK ok = Quiz();
        GameObject stop = ok.bonneReponce[0].gameObject;
        stop.transform.position = new Vector3(3, 2, 0);
        stop.SendMessage("OnMouseDown");
        // The first click on a panel is expected to put a light at the panel's x, here 3.
        Assert.Equal(3, GameObject.FindGameObjectWithTag("Lumiere").transform.position.x);
        // A second click on the same panel is expected to remove its light.
        stop.SendMessage("OnMouseDown");
        Assert.Null(GameObject.FindGameObjectWithTag("Lumiere"));

        // A third click selects the good panel again, so only it is selected when OK is pressed.
        stop.SendMessage("OnMouseDown");
        ok.gameObject.SendMessage("OnMouseDown");
        Assert.Equal("MenuScore", Application.loadedLevelName);
    }

    [Fact]
    public void LeQuizAvecUnMauvaisPanneau()
    {
        OK ok = Quiz();
        ok.bonneReponce[0].gameObject.SendMessage("OnMouseDown");
        ok.mauvaiseReponce[0].gameObject.SendMessage("OnMouseDown");
        // With a wrong panel selected as well, OK is expected to stay on Scene 3 and reveal the
        // hidden text and retry button.
        ok.gameObject.SendMessage("OnMouseDown");
        Assert.Equal("Scene 3", Application.loadedLevelName);
        Assert.True(ok.text.activeSelf);
        Assert.True(ok.recommencer.activeSelf);
    }
}
