/// <summary>
/// Battle phases: before start, player and enemy action, win, loss and run.
/// </summary>
public enum BattleState { BEFORE_GAME_START, PLAYER_ACTION, ENEMY_ACTION, WIN, LOSE, RUN };
