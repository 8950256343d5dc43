/// <summary>
/// Move-start broadcast that NewGameModel forwards; inherited transform fields only.
/// </summary>
public class NewGameMoveBeginRes : NewGameTransformData 
{
}
