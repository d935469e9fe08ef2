/// <summary>
/// Inn UI manager that adds no members to ManagerBaseClassUi.
/// </summary>
public class ManagerInnUi : ManagerBaseClassUi
{
    #region ManagerBaseClassUi Implementations

    #endregion
}
