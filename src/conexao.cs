/*
 * Declares an empty outer class that holds an empty nested class; neither has any state or
 * behavior.
 */
using UnityEngine;

public class conexao{

    public class Conexao{
    }   
}
