/*
 * Holds two inspector-set integers, valorDeTestes and precoEmCS, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModelPreço : MonoBehaviour
{
    public int valorDeTestes;
    public int precoEmCS;
}
