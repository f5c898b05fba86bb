public class GamePosition {

private int x;

private int y;

public GamePosition(int x, int y) {
	this.x = x;
	this.y = y;
}

public GamePosition() {
}

public GamePosition Copy() {
	return new GamePosition(x, y);
}

public bool IsEqual(GamePosition gp) {
	if (x == gp.x && y == gp.y) {
		return true;
	}
	return false;
}

public void SetPoint(int x,int y) {
	this.x = x;
	this.y = y;
}

/// <summary>
/// Gives a component-wise offset, for example (5,3) - (2,1) = (3,2).
/// </summary>
public static GamePosition operator -(GamePosition gp1, GamePosition gp2) {
	return new GamePosition(gp1.x - gp2.x, gp1.y - gp2.y);
}

public int X {
	get {
		return x;
	}
	set {
		x = value;
	}
}

public int Y {
	get {
		return y;
	}
	set {
		y = value;
	}
}


}
