using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 
/// Le sujet observé
/// Appelle les méthode poour ajouter ou enlever des observer puis appelle le Notify pour les update
/// On peut y mettre un event pour appeler le notify
/// 
/// </summary>

public class Subject
{
    /// <summary>
    /// The same observer can be added twice and is then notified twice.
    /// </summary>
    public void AddObserver(Observer observer) //Def d'addition d'observers
    {
        observers.Add(observer); //Mise en lice des "observers"
    }

    /// <summary>
    /// List.Remove drops only the first match. Removing an observer that was never added does
    /// nothing.
    /// </summary>
    public void RemoveObserver(Observer observer) //Def de suppression d'observers
    {
        observers.Remove(observer); //Retrait des "observers"
    }

    /// <summary>
    /// Observers are called in the order they were added. With no observers this does nothing.
    /// </summary>
    public void Notify() //Annonce de changement. Devra etre appelé dans un event nous étant personnel
    {
        for (int i = 0; i < observers.Count; i++)
        {
            observers[i].OnNotify();

        }
    }

    List<Observer> observers = new List<Observer>(); //Création de la liste pour le stockage d'observers

    private void Start()
    {
        
    }

    private void Update()
    {

    }
}
