/*
 * Marks the actors of the running world (GameActor). Nothing is asked of it through the interface.
 */
public interface IGameActor
{
}
