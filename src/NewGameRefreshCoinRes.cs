/*
 * Coin refresh message holding the coins now in play.
 */
using System.Collections.Generic;

public class NewGameRefreshCoinRes {
	public List<GolodInifo> coins;
}

public class GolodInifo {
	public int id;
	public int amount;
	public List<float> position;
	public List<float> rotation;
}
