/// <summary>
/// Scene identifiers; two scenes are named.
/// </summary>
public enum SceneNames {
    Game, Upgrade
}
