namespace Planet.Enums
{
    /// <summary>
    /// Values start at 1, so default(ActionType) is not a valid action.
    /// </summary>
    public enum ActionType
    {
        Click = 1, // press left button (attack) and immediate release
        HoldStart = 2, // hold the left button on the block destroy
        HoldFinish = 3, // release the left button after the previous hold action
        ChangeItem = 4, // select another item from the hot panel
        StartAiming = 5, // press and hold the right button (use item)
        StopAiming = 6, // release the right button after the previous using item
        Eat = 7 // eat
    }
}
