/*
 * Declares a UI manager that adds nothing to ManagerBaseClassUi.
 */
using Package.EventManager;
using UnityEngine;

public class ManagerPreloadingUi : ManagerBaseClassUi
{
}
