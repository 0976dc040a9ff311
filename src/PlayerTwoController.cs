/*
 * Mirrors the first player's controller for joystick two. Movement, aim, firing on button 5 and
 * shielding on button 4 read the axes suffixed with 2. The bow angle is stored for Shoot, which
 * places arrows from it. The flag roles are swapped: Zone1 takes Flag1, Zone2 returns it and
 * scores through AddScore(2), and spawns sit at x = 7.
 */
using UnityEngine;

public class PlayerTwoController : PlayerController {

    protected override void Movement()
    {
        // Carrying the flag caps the step at 80 percent of speed, so speed 5 becomes 4 units per
        // second at full tilt.
        float maxSpeed = speed;

        if (hasFlag)
        {
            maxSpeed = speed * .8f;
        }

        // Inside the dead zone nothing moves. Only one of the two x branches runs per frame, and a
        // set rightCheck or leftCheck stops motion on that side only.
        if (!rightCheck && Input.GetAxis("Horizontal2") > controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x + maxSpeed * Input.GetAxis("Horizontal2") * Time.deltaTime, transform.position.y, transform.position.z);
        }
        else if (!leftCheck && Input.GetAxis("Horizontal2") < -controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x + maxSpeed * Input.GetAxis("Horizontal2") * Time.deltaTime, transform.position.y, transform.position.z);
        }

        if (!upCheck && Input.GetAxis("Vertical2") > controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + maxSpeed * Input.GetAxis("Vertical2") * Time.deltaTime, transform.position.z);
        }
        else if (!downCheck && Input.GetAxis("Vertical2") < -controllerAxisThreshold)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + maxSpeed * Input.GetAxis("Vertical2") * Time.deltaTime, transform.position.z);
        }
    }

    /// <summary>
    /// Maps the second aim stick to an angle from -90 to 270. A centred stick keeps the last aim.
    /// </summary>
    protected override void SetBowAngle()
    {
        float horizontal = Input.GetAxis("BowHorizontal2");
        float vertical = Input.GetAxis("BowVertical2");

        float bowAngle = this.bowAngle;

        if (horizontal == 0)
        {
            if (0 < vertical)
            {
                bowAngle = 90.0f;
            }
            else if (0 > vertical)
            {
                bowAngle = -90.0f;
            }
        }
        else
        {
            // Atan of v/h alone loses the sign of h, and the branch below restores it: stick (-1,
            // -1) gives 45, plus 180 = 225.
            bowAngle = (Mathf.Atan(vertical / horizontal) * 180.0f / Mathf.PI);
        }

        if (horizontal < 0)
        {
            bowAngle += 180.0f;
        }

        bow.transform.eulerAngles = new Vector3(0, 0, bowAngle);
        this.bowAngle = bowAngle;
    }

    protected override void Shoot()
    {
        // During cooldown, green and alpha grow by the frame time up to 1, so the bow returns from
        // clear magenta to white in about a second.
        if (!canShoot)
        {
            float green = bow.GetComponent<SpriteRenderer>().color.g;
            float alpha = bow.GetComponent<SpriteRenderer>().color.a;
            green += Time.deltaTime;
            if (green > 1)
            {
                green = 1;
            }
            alpha += Time.deltaTime;
            if (alpha > 1)
            {
                alpha = 1;
            }
            bow.GetComponent<SpriteRenderer>().color = new Color(1, green, 1, alpha);
        }
        if (!isDead)
        {
            if (canShoot && Input.GetKeyDown(KeyCode.Joystick2Button5))
            {
                
                // The spawn offset and the velocity share the direction (-sin a, cos a). At angle
                // 90 this is (-1, 0), so the arrow appears arrowDistanceMult units along its path.
                clone = Instantiate(arrow, transform.position - new Vector3(Mathf.Cos((bowAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, Mathf.Sin((bowAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, 0), Quaternion.identity) as GameObject;
                clone.transform.eulerAngles = new Vector3(0, 0, bowAngle);
                clone.rigidbody2D.velocity = new Vector3((arrowSpeed * Mathf.Cos((bowAngle + 90) * Mathf.Deg2Rad)), arrowSpeed * Mathf.Sin((bowAngle + 90) * Mathf.Deg2Rad), 0);
                canShoot = false;
                // AllowShooting is found by name through Invoke after shootingCooldown seconds.
                Invoke("AllowShooting", shootingCooldown);
                bow.GetComponent<SpriteRenderer>().color = new Color(1,0,1,0);
                Instantiate(shootFX, BoardController.CamPos, Quaternion.identity);
                // A charge fires two more arrows, 10 degrees to each side, and consumes one charge
                // per press.
                if (tripleShot > 0)
                {
                    float newAngle = bowAngle + 10;
                    clone = Instantiate(arrow, transform.position - new Vector3(Mathf.Cos((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, Mathf.Sin((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, 0), Quaternion.identity) as GameObject;
                    clone.transform.eulerAngles = new Vector3(0, 0, newAngle);
                    clone.rigidbody2D.velocity = new Vector3((arrowSpeed * Mathf.Cos((newAngle + 90) * Mathf.Deg2Rad)), arrowSpeed * Mathf.Sin((newAngle + 90) * Mathf.Deg2Rad), 0);

                    newAngle = bowAngle - 10;
                    clone = Instantiate(arrow, transform.position - new Vector3(Mathf.Cos((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, Mathf.Sin((newAngle - 90) * Mathf.Deg2Rad) * arrowDistanceMult, 0), Quaternion.identity) as GameObject;
                    clone.transform.eulerAngles = new Vector3(0, 0, newAngle);
                    clone.rigidbody2D.velocity = new Vector3((arrowSpeed * Mathf.Cos((newAngle + 90) * Mathf.Deg2Rad)), arrowSpeed * Mathf.Sin((newAngle + 90) * Mathf.Deg2Rad), 0);
                    tripleShot--;
                }
            }
        }
    }

    protected override void Spawn()
    {
        isDead = false;
        // The int overload of Random.Range excludes 6, so all six positions at x = 7 can be chosen
        // and y = 0 never is.
        int randy = UnityEngine.Random.Range(0, 6);
        if (randy == 0)
        {
            transform.position = new Vector3(7, 2, 0);
        }
        else if (randy == 1)
        {
            transform.position = new Vector3(7, 1.5f, 0);
        }
        else if (randy == 2)
        {
            transform.position = new Vector3(7, 1, 0);
        }
        else if (randy == 3)
        {
            transform.position = new Vector3(7, -1, 0);
        }
        else if (randy == 4)
        {
            transform.position = new Vector3(7, -1.5f, 0);
        }
        else if (randy == 5)
        {
            transform.position = new Vector3(7, -2, 0);
        }
        // Angle 90 sends arrows toward negative x, away from this spawn side.
        bowAngle = 90;
        spawnImmunity = true;
        Invoke("RemoveSpawnImmunity", 1);
        RenderImmunity(true);
    }

    protected override void Shield()
    {
        // Only the press frame counts. canShield stays false until AllowShield is due after
        // shieldCooldown, and RemoveImmunity is due after shieldTimer.
        if (Input.GetKeyDown(KeyCode.Joystick2Button4) && canShield)
        {
            isImmune = true;
            Invoke("RemoveImmunity", shieldTimer);
            canShield = false;
            Invoke("AllowShield", shieldCooldown);
            RenderImmunity(true);
        }
    }

    /// <summary>
    /// Adds a 0.6-scale tinted circle as a child of this player and parks the Flag1 object at (100,
    /// 100), so DropFlag can restore the same object.
    /// </summary>
    private void GrabFlag()
    {
        hasFlag = true;
        clone = Instantiate(circle, transform.position, Quaternion.identity) as GameObject;
		clone.transform.parent = transform;
        clone.transform.localScale = new Vector3(.6f, .6f, 1);
        clone.GetComponent<SpriteRenderer>().color = new Color(.3f, 1, 1);
        // This returns null when no object has the Flag1 tag, and the move on the next line then
        // throws.
        GameObject flag = GameObject.FindGameObjectWithTag("Flag1");
        flag.transform.position = new Vector3(100, 100, 0);

    }

    protected override void DropFlag()
    {
        hasFlag = false;

        // Children destroyed here are removed only at the end of the frame, so this loop still
        // visits each child.
        foreach (Transform t in transform)
        {
            if (t.gameObject.tag == "Circle")
            {
                Destroy(t.gameObject);
            }
        }
        GameObject flag = GameObject.FindGameObjectWithTag("Flag1");
        flag.transform.position = new Vector3(-6.5f, 0f, 0);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Without the !hasFlag guard, re-entering Zone1 while carrying would add another circle.
        if (coll.tag == "Zone1" && !hasFlag)
        {
            GrabFlag();
            Instantiate(flagPickUpFX, BoardController.CamPos, Quaternion.identity);
        }
        if (coll.tag == "Zone2" && hasFlag)
        {
            DropFlag();
            BoardController.AddScore(2);
            score.text = BoardController.PlayerTwoScore.ToString();
            Instantiate(flagReturnFX, BoardController.CamPos, Quaternion.identity);
        }
        if (coll.tag == "Player")
        {
            Die();
            // A Player-tagged collider without PlayerOneController makes GetComponent return null,
            // so this line throws after this player has died.
            coll.GetComponent<PlayerOneController>().Die();
        }
        if (coll.tag == "PowerUp_Shield")
        {
            powerUpImmunity = true;
            Invoke("RemovePowerUpImmunity", 1.0f);
            RenderImmunity(true);
            Instantiate(powerUpFX, BoardController.CamPos, Quaternion.identity);
            Destroy(coll.gameObject);
        }
        if (coll.tag == "PowerUp_Speed")
        {
            // Speed multiplies again on every pickup, before that pickup's LowerSpeed is scheduled
            // one second later.
            speed *= speedMultiplier;
            Invoke("LowerSpeed", 1.0f);
            Instantiate(powerUpFX, BoardController.CamPos, Quaternion.identity);
            Destroy(coll.gameObject);
        }
        if (coll.tag == "PowerUp_Attack")
        {
            tripleShot += 2;                    //How many shots can be taken
            Instantiate(powerUpFX, BoardController.CamPos, Quaternion.identity);
            Destroy(coll.gameObject);
        }
    }
}
