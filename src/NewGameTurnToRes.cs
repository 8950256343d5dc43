/// <summary>
/// Turn broadcast that NewGameModel forwards; inherited transform fields only.
/// </summary>
public class NewGameTurnToRes : NewGameTransformData 
{
}
