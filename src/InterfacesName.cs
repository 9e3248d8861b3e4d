/// <summary>
/// Interface identifiers; TitleScreen is the single value.
/// </summary>
public enum InterfacesName {
    TitleScreen
}
