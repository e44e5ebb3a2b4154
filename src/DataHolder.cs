using System.Collections.Generic;

/// <summary>
/// The upgrade tables: for each stat, 5 levels with the price of the next one.
/// </summary>
public class DataHolder {
	public class Upgrade {
		public string price;

		public Upgrade(string price) {
			this.price = price;
		}
	}

	public List<Upgrade> control = Prices("200", "400", "800", "1600", "3200");
	public List<Upgrade> hp = Prices("150", "300", "600", "1200", "2400");
	public List<Upgrade> armor = Prices("250", "500", "1000", "2000", "4000");

	private static List<Upgrade> Prices(params string[] prices) {
		return new List<string>(prices).ConvertAll(price => new Upgrade(price));
	}
}
