/*
 * Serializable data for one question: its id, theme, difficulty, question text, picture,
 * alternatives and answer.
 */
using UnityEngine;

[System.Serializable]
public class Questao
{
    public int id;
    public string tema;
    public int dificuldade; // 1 Facil, 2 Medio, 3 Dificil
    public string questao;
    public Sprite foto;
    public string[] alternativas;
    public string resposta;
}
