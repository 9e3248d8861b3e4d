/** Raised once when the player's life reaches zero. */
public delegate void PlayerDeath();
