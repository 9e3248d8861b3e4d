/** The Player's component (tag "Player"); inTransition while the zone-change cutscene runs. */
public class PlayerControllerNew : PlayerController {
    public bool inTransition;
}
