/*
 * Queues notifications first in, first out and shows them one at a time through a single
 * Notification, which is created on the first add and then reused. Adding while nothing is showing
 * sets CreateNewNextFrame, so the next update starts it at once. Otherwise the next notification
 * starts when the current one reports its slide-out finished, and the manager goes inactive once
 * the queue is empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using System.Collections.Generic;

namespace TRC_Helper.Notifications {
	public class NotificationManager {
		List<NotificationInfo> notifications;
		bool IsActive;
		Notification notification;
		bool CreateNewNextFrame;

		public NotificationManager() {
			notifications = new List<NotificationInfo>();
		}

		public bool GetIsActive() {
			return IsActive;
		}

		public void UpdateNotificationManager(float DeltaTime, Player player, SpringFont gamefont) {
			if (IsActive) {
				// A finished notification keeps returning true here. So an add that finds it still
				// marked active is also picked up on the next update.
				if (notification.UpdateNotification(DeltaTime, player) || CreateNewNextFrame) {
					CreateNewNextFrame = false;
					if (notifications.Count > 0) {
						notification.ActivateNotification(notifications[0], gamefont);
						notifications.RemoveAt(0);
					} else {
						IsActive = false;
					}
				}
			}
		}

		public void DrawNotificationManager(SpringFont gamefont, Texture2D SpriteSheet, SpriteBatch TopLayerSpriteBatch) {
			if (IsActive) {
				notification.DrawNotification(gamefont, SpriteSheet, TopLayerSpriteBatch);
			}
		}

		public void AddNewNotifications(NotificationInfo _NotificationInfo) {
			IsActive = true;

			if (notification == null) {
				notification = new Notification();
			}

			if (notification.NotificationIActive == false) {
				CreateNewNextFrame = true;
			}
			notifications.Add(_NotificationInfo);
		}
	}
}
