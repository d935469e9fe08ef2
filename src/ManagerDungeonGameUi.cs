/*
 * Adds no members to ManagerBaseClassUi, so it behaves exactly as that base class.
 */
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;

public class ManagerDungeonGameUi : ManagerBaseClassUi
{
}
