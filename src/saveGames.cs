using UnityEngine;
using System.Collections;

/// <summary>
/// Contents of saveGames.xml: the progress of slot 1, one node per level (hoguera,
/// espiritu.espiritu_2, sabiduria.sabiduria_2, valor.valor_4). A new saveGames has every node,
/// not finished and with no time spent.
/// </summary>
public class saveGames {

	public slot slot1 = new slot();

	public class slot {
		public escena hoguera = new escena();
		public escenasEspiritu espiritu = new escenasEspiritu();
		public escenasSabiduria sabiduria = new escenasSabiduria();
		public escenasValor valor = new escenasValor();
	}

	public class escenasEspiritu {
		public escena espiritu_2 = new escena();
	}

	public class escenasSabiduria {
		public escena sabiduria_2 = new escena();
	}

	public class escenasValor {
		public escena valor_4 = new escena();
	}

	/// <summary>
	/// One level: "true"/"false" and the seconds spent in it, both as text.
	/// </summary>
	public class escena {
		public string terminada = "false";
		public string tiempoEnEscena = "0";
	}
}
