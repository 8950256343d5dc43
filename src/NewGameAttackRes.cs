/*
 * Attack result: the attacker's transform, the ids hit, and a coin award.
 */
using System.Collections.Generic;

public class NewGameAttackRes : NewGameTransformData {
	public List<long> targetUserIds;
	public int coinAward;
}
