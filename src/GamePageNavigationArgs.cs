/*
 * Carries the chosen CategoryModel to the game page.
 */
using System;
using Assets.Scripts.Models;

public class GamePageNavigationArgs : EventArgs
{
    public CategoryModel Category;
}
