using UnityEngine;

/// <summary>
/// Runs the player forward, wears the chosen shop model, and reacts to what it touches.
/// </summary>
public class PlayerMove : MonoBehaviour
{
	public bool isRunning = true;
	public bool hasBall;
	public float speed = 5;

	protected Animator _animator;
	protected GameObject _stoppedBy;

	void Start()
	{
		GameObject model = (GameObject)Instantiate(OH.oh.models[OH.oh.playerModel].model, transform);
		_animator = model.GetComponentInChildren<Animator>();
	}

	void Update()
	{
		if (isRunning)
		{
			transform.position += transform.forward * speed * Time.deltaTime;
		}
	}

	public void RunTheWheels()
	{
		isRunning = true;
	}

	public void GiveBall(BallType type, bool playCatch)
	{
		hasBall = true;
		if (playCatch)
		{
			_animator.SetTrigger("Catch");
		}
	}

	public void Salto()
	{
		_animator.SetTrigger("Salto");
	}

	void OnTriggerStay(Collider other)
	{
		BallBase ball = other.GetComponent<BallBase>();
		if (ball && !hasBall)
		{
			GiveBall(ball.type, true);
			Destroy(ball.gameObject);
		}
		else if (other.tag == "Coin")
		{
			GameController.gameController.money++;
			Destroy(other.gameObject);
		}
		else if (other.tag == "Finish" && !GameController.gameController.complete && isRunning)
		{
			GameController.gameController.Finish();
		}
		// The same enemy or obstacle stops the player once, so a revived run goes on past it.
		else if ((other.tag == "Enemy" || other.tag == "Obstacle") && other.gameObject != _stoppedBy)
		{
			_stoppedBy = other.gameObject;
			GameController.gameController.Fail(other.tag == "Enemy" ? RestartReason.enemy : RestartReason.obstacle);
		}
	}
}
